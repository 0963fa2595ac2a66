using System;
using System.Security.Cryptography;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class SimplePasswordValidator : PasswordValidator
    {
        #region PasswordValidator Members

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return String.Equals(plaintext.GetHashCode().ToString(), hashed);
        }

        public override Password HashPassword(string plaintext)
        {
            Password password = new Password();
            password.PasswordHash = plaintext.GetHashCode().ToString();
            return password;
        }

        #endregion
    }
}
