/*
 * Security failure that carries a caller-supplied message and can wrap the exception that caused
 * it.
 */
using System;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class NotAuthorizedException : SecurityException
    {
        public NotAuthorizedException(string message)
            : base(message)
        { }

        public NotAuthorizedException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
