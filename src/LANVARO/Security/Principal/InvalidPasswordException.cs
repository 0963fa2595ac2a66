/*
 * Authentication failure for a wrong password, which can be flagged as locked out.
 */
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class InvalidPasswordException : NotAuthenticatedException
    {
        public InvalidPasswordException()
            : base()
        {
        }

        public InvalidPasswordException(bool isLockedOut)
            : base()
        {
            this.IsLockedOut = isLockedOut;
        }

        public bool IsLockedOut { get; private set; }

        /// <summary>
        /// The lockout flag chooses between two translated messages, so callers need not build the
        /// text themselves.
        /// </summary>
        public override string Message
        {
            get { return this.IsLockedOut ? ApplicationTranslation.IncorrectPasswordAndLockedOut : ApplicationTranslation.IncorrectPassword; }
        }
    }
}
