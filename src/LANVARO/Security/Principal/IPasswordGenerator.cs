/*
 * Contract for producing a new password as a string.
 */
namespace CALRIBEX.LANVARO.Security.Principal
{
    public interface IPasswordGenerator
    {
        string GenerateNewPassword();
    }

}
