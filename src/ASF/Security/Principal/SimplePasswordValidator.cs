/*
 * Hashes passwords with PBKDF2 over SHA-256 and a 16-byte random salt, and still checks older
 * passwords stored without a salt.
 */
using System;
using System.Security.Cryptography;

namespace CALRIBEX.ASF.Security.Principal
{
    public class SimplePasswordValidator : PasswordValidator
    {
        #region Methods

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            // A null salt selects the unsalted hash; any other salt goes through Derive, and the
            // result is compared ordinally with the stored value.
            return string.Equals(salt == null ? GetHashCode(plaintext) : Derive(plaintext, salt), hashed);
        }

        public override Password HashPassword(string plaintext)
        {
            // 16 random bytes become a 24-character Base64 salt, stored beside the hash.
            var salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
            return new Password() { PasswordHash = Derive(plaintext, salt), Salt = salt };
        }

        /// <summary>
        /// The same in every process, unlike string.GetHashCode, which only hashes the passwords
        /// stored without a salt before.
        /// </summary>
        private string Derive(string text, string salt)
        {
            // 100000 iterations producing 32 bytes, so the stored hash is 44 Base64 characters.
            return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(text, Convert.FromBase64String(salt), 100000, HashAlgorithmName.SHA256, 32));
        }
        private string GetHashCode(string text)
        {
            return text.GetHashCode().ToString();
        }

        #endregion Methods
    }
}
