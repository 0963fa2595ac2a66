/*
 * Base of the account exceptions, a SecurityException whose three constructors pass any message
 * and inner exception straight on to the base.
 */
using System;

namespace CALRIBEX.ASF.Security.Principal
{
    public class AccountException : SecurityException
    {
        public AccountException()
        {
        }

        public AccountException(string message)
            : base(message)
        {
        }

        public AccountException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
