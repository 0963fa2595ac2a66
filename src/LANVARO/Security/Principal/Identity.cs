/*
 * Adapts a security profile to the .NET IIdentity interface. Authentication follows the profile's
 * IsAllowedLogin and the name comes from its ToString. A null profile yields an unauthenticated
 * identity with an empty name.
 */
using System;
using System.Security.Principal;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class Identity : IIdentity
    {
        private ISecurityProfile _user;

        public ISecurityProfile User
        {
            get { return _user; }
        }

        public Identity(ISecurityProfile user)
        {
            _user = user;
        }

        #region IIdentity Members

        public string AuthenticationType
        {
            get { return "OAuth2"; }
        }

        public bool IsAuthenticated
        {
            get { return _user == null ? false : _user.IsAllowedLogin(); }
        }

        public string Name
        {
            get { return _user == null ? String.Empty : _user.ToString(); }
        }

        #endregion
    }
}
