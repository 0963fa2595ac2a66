/*
 * Password generator that returns the same fixed string on every call.
 */
namespace CALRIBEX.LANVARO.Security.Principal
{
    public class StaticPasswordGenerator : IPasswordGenerator
    {
        #region IPasswordGenerator Members

        public string GenerateNewPassword()
        {
            return "Welkom!@#";
        }

        #endregion
    }
}
