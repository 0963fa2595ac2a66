/*
 * Account exception with a fixed English Message; the override ignores any base text, and the only
 * constructor takes no arguments.
 */
namespace CALRIBEX.ASF.Security.Principal
{
    public class AccountNotApprovedException : AccountException
    {
        #region Fields

        public override string Message
        {
            get
            {
                return "Account not approved";
            }
        }

        #endregion Fields

        #region Constructors

        public AccountNotApprovedException()
        {
        }

        #endregion Constructors
    }
}
