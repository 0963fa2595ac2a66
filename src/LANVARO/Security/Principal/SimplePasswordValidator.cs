using System;
using System.Security.Cryptography;
using System.Text;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class SimplePasswordValidator : PasswordValidator
    {
        /// <summary>
        /// The same in every process, unlike string.GetHashCode. Without a salt, the hash of one MD5
        /// round stored before the hashes were derived with salted PBKDF2.
        /// </summary>
        private static string Hash(string plaintext, string salt)
        {
            if (salt != null)
                return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(plaintext, Convert.FromBase64String(salt), 100000, HashAlgorithmName.SHA256, 32));
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(plaintext)));
        }

        #region PasswordValidator Members

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return String.Equals(Hash(plaintext, salt), hashed);
        }

        public override Password HashPassword(string plaintext)
        {
            Password password = new Password();
            password.Salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
            password.PasswordHash = Hash(plaintext, password.Salt);
            return password;
        }

        #endregion
    }
}
