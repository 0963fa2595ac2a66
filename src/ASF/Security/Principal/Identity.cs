/*
 * Adapts a security profile to IIdentity so it can be wrapped in a GenericPrincipal, as the
 * UserContext constructor does for the signed-in account.
 */
using System.Security.Principal;

namespace CALRIBEX.ASF.Security.Principal
{
    public class Identity : IIdentity
    {
        #region Fields
        private ISecurityProfile _user;

        #endregion Fields

        #region Properties

        public ISecurityProfile User
        {
            get
            {
                return _user;
            }
        }
        #endregion Properties

        #region Constructors

        public Identity(ISecurityProfile user)
        {
            _user = user;
        }

        #endregion Constructors

        #region IIdentity Members

        /// <summary>
        /// Always reports OAuth2, whatever profile is held.
        /// </summary>
        public string AuthenticationType
        {
            get
            {
                return "OAuth2";
            }
        }

        /// <summary>
        /// True only when a profile is present and its IsAllowedLogin returns true, the same test
        /// UserContext.IsSignedIn applies.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return _user != null && _user.IsAllowedLogin();
            }
        }

        /// <summary>
        /// A missing profile gives an empty string rather than null; otherwise the profile's
        /// ToString is used.
        /// </summary>
        public string Name
        {
            get
            {
                if (_user == null)
                {
                    return string.Empty;
                }

                return _user.ToString();
            }
        }

        #endregion IIdentity Members
    }
}
