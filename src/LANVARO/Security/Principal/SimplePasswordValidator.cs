using System;
using System.Security.Cryptography;
using System.Text;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class SimplePasswordValidator : PasswordValidator
    {
        /// <summary>
        /// The same in every process, unlike string.GetHashCode.
        /// </summary>
        private static string Hash(string plaintext)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(plaintext)));
        }

        #region PasswordValidator Members

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return String.Equals(Hash(plaintext), hashed);
        }

        public override Password HashPassword(string plaintext)
        {
            Password password = new Password();
            password.PasswordHash = Hash(plaintext);
            return password;
        }

        #endregion
    }
}
