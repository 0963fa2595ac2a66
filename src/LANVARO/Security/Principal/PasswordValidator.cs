/*
 * Hashes and checks passwords through one process-wide validator chosen by configuration. Password
 * pairs the resulting hash with the salt that must be stored beside it for CheckPassword.
 */
using CALRIBEX.LANVARO.Config;
using System;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public abstract class PasswordValidator : IPasswordValidator
    {
        private static IPasswordValidator _current;

        /// <summary>
        /// Created from the configured type on first read, then reused for the rest of the process.
        /// </summary>
        public static IPasswordValidator Current
        {
            get {
                if (_current == null)
                    _current = (IPasswordValidator) Activator.CreateInstance(Application.Current.Configuration.Security.PasswordValidatorType);

                return _current; 
            }
        }

        public abstract bool CheckPassword(string plaintext, string hashed, string salt);
        public abstract Password HashPassword(string plainText);
    }

    public class Password
    {
        public string PasswordHash { get; set; }
        public string Salt { get; set; }
    }
}
