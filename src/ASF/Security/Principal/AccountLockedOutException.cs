/*
 * Account exception whose Message always returns ApplicationTranslation.AccountLockedOutException,
 * so the text comes from the resources and never from the caller.
 */
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Security.Principal
{
    public class AccountLockedOutException : AccountException
    {
        #region Fields

        public override string Message
        {
            get
            {
                return ApplicationTranslation.AccountLockedOutException;
            }
        }

        #endregion Fields

        #region Constructors

        public AccountLockedOutException()
        {
        }

        #endregion Constructors
    }
}
