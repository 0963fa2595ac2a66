/*
 * Account exception with a fixed English Message; the override ignores any base text, and the only
 * constructor takes no arguments.
 */
namespace CALRIBEX.ASF.Security.Principal
{
    public class AccountExpiredException : AccountException
    {
        #region Fields

        public override string Message
        {
            get
            {
                return "Your password has been expired";
            }
        }

        #endregion Fields

        #region Constructors

        public AccountExpiredException()
        {
        }

        #endregion Constructors
    }
}
