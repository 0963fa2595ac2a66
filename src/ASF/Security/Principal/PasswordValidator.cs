/*
 * Base for password validators and the point where the configured one is obtained. Current creates
 * an instance of the type named in the security configuration on first use and returns that same
 * instance afterwards.
 */
using CALRIBEX.ASF.Configuration.SectionGroups;
using System;

namespace CALRIBEX.ASF.Security.Principal
{
    public abstract class PasswordValidator : IPasswordValidator
    {
        #region Fields

        private static IPasswordValidator _current;

        #endregion Fields

        #region Properties

        public static IPasswordValidator Current
        {
            get
            {
                if (_current == null)
                {
                    // Activator needs a public parameterless constructor, and the cast throws if
                    // the configured type does not implement IPasswordValidator.
                    _current = (IPasswordValidator)Activator.CreateInstance(Application.Current.Configuration.Security.PasswordValidatorType);
                }

                return _current;
            }
        }

        #endregion Properties

        #region Methods

        public abstract bool CheckPassword(string plaintext, string hashed, string salt);

        public abstract Password HashPassword(string plainText);

        #endregion Methods
    }
}
