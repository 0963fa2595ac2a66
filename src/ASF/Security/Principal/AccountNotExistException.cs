/*
 * Account exception whose Message always returns ApplicationTranslation.AccountNotExistException,
 * so the text comes from the resources and never from the caller.
 */
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Security.Principal
{
    public class AccountNotExistException : AccountException
    {
        #region Fields

        public override string Message
        {
            get
            {
                return ApplicationTranslation.AccountNotExistException;
            }
        }

        #endregion Fields

        #region Constructors

        public AccountNotExistException()
        {
        }

        #endregion Constructors
    }
}
