using System;
using System.Security.Cryptography;
using System.Text;

namespace CALRIBEX.ASF.Security.Principal
{
    public class SHA1PasswordValidator : PasswordValidator
    {
        #region Methods

        private string EncodePassword(string pass, string salt)
        {
            byte[] bytesToEncode = Encoding.Unicode.GetBytes(pass);
            byte[] saltValueBytes = Convert.FromBase64String(salt);

            byte[] dst = new byte[saltValueBytes.Length + bytesToEncode.Length];
            System.Buffer.BlockCopy(saltValueBytes, 0, dst, 0, saltValueBytes.Length);
            System.Buffer.BlockCopy(bytesToEncode, 0, dst, saltValueBytes.Length, bytesToEncode.Length);
            HashAlgorithm sha = HashAlgorithm.Create("SHA1");

            return Convert.ToBase64String(sha.ComputeHash(dst));
        }

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return string.Equals(EncodePassword(plaintext, salt), hashed);
        }

        private static string GenerateSalt(int saltSize)
        {
            RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();

            byte[] data = new byte[saltSize];
            provider.GetBytes(data);
            return Convert.ToBase64String(data);
        }

        public override Password HashPassword(string plainText)
        {
            var salt = GenerateSalt(8);

            var hashed = EncodePassword(plainText, salt);

            return new Password() { PasswordHash = hashed, Salt = salt };
        }

        #endregion Methods
    }
}
