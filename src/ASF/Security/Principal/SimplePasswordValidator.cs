using System;

namespace CALRIBEX.ASF.Security.Principal
{
    public class SimplePasswordValidator : PasswordValidator
    {
        #region Methods

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return string.Equals(GetHashCode(plaintext), hashed);
        }

        public override Password HashPassword(string plaintext)
        {
            return new Password() { PasswordHash = GetHashCode(plaintext) };
        }
        private string GetHashCode(string text)
        {
            return text.GetHashCode().ToString();
        }

        #endregion Methods
    }
}
