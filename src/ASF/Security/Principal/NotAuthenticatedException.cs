/*
 * Raised when a caller must be signed in and is not; UserContext.EnsureSignedIn throws it.
 */
using CALRIBEX.ASF.Resources;
using System;

namespace CALRIBEX.ASF.Security.Principal
{
    public class NotAuthenticatedException : AccountException
    {
        #region Fields

        /// <summary>
        /// Always returns the translation, so the English text passed to the base by the
        /// inner-exception constructor is not what Message returns.
        /// </summary>
        public override string Message
        {
            get
            {
                return ApplicationTranslation.NotAuthenticatedException;
            }
        }

        #endregion Fields

        #region Constructors

        public NotAuthenticatedException()
        {
        }

        public NotAuthenticatedException(Exception innerException)
            : base("Not Authenticated. Please authenticate first.", innerException)
        {
        }

        #endregion Constructors
    }
}
