/*
 * Contract for hashing plaintext into a Password and checking plaintext against a stored hash and
 * salt.
 */
namespace CALRIBEX.LANVARO.Security.Principal
{
    public interface IPasswordValidator
    {
        bool CheckPassword(string plaintext, string hashed, string salt);

        Password HashPassword(string plainText);
    }
}
