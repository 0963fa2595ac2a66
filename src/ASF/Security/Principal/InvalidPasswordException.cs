/*
 * Signals a wrong password and whether that attempt also locked the account, choosing the
 * translated message to match.
 */
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Security.Principal
{
    public class InvalidPasswordException : NotAuthenticatedException
    {
        #region Properties

        public bool IsLockedOut { get; private set; }

        public override string Message
        {
            get
            {
                // The locked-out text replaces the plain incorrect-password text; the
                // parameterless constructor leaves IsLockedOut false.
                if (IsLockedOut)
                {
                    return ApplicationTranslation.IncorrectPasswordAndLockedOut;
                }

                return ApplicationTranslation.IncorrectPassword;
            }
        }

        #endregion Properties

        #region Constructors

        public InvalidPasswordException()
        {
        }

        public InvalidPasswordException(bool isLockedOut)
        {
            IsLockedOut = isLockedOut;
        }

        #endregion Constructors
    }
}
