/*
 * Security exception for a refused action; it keeps the caller's message, which UserContext fills
 * with the action that was denied.
 */
using System;

namespace CALRIBEX.ASF.Security.Principal
{
    public class NotAuthorizedException : SecurityException
    {
        #region Constructors

        public NotAuthorizedException(string message)
            : base(message)
        {
        }

        public NotAuthorizedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion Constructors
    }
}
