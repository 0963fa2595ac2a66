/*
 * Contract for turning a string into encrypted text and back again.
 */
namespace CALRIBEX.LANVARO.Security
{
    public interface IEncryptor
    {
        string EncryptString(string text);

        string DecryptString(string encryptedText);

    }

}
