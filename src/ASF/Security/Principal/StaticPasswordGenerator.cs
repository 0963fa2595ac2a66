/*
 * Password generator that returns the same fixed string on every call.
 */
namespace CALRIBEX.ASF.Security.Principal
{
    public class StaticPasswordGenerator : IPasswordGenerator
    {
        public string GenerateNewPassword()
        {
            return "Welkom!@#";
        }
    }
}
