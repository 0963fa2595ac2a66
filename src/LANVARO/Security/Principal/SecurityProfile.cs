/*
 * Serializable snapshot of a user's ID, name, profiles and issue date. Its login permission is
 * re-read from the user store at most once per interval and cached in between, so login checks on
 * a long-lived profile don't each hit the store.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace CALRIBEX.LANVARO.Security.Principal
{
    [Serializable]
    internal class SecurityProfile : ISecurityProfile
    {
        private bool _isAllowedSignin = false;
        private DateTime? _lastAllowedCheck = null;
        /// <summary>
        /// Seconds between store checks, so a change to approval or lockout can go unnoticed for up
        /// to five minutes.
        /// </summary>
        private int _allowedLoginInterval = 300;
        private object _isAllowedSigninLock = new object();
        private string _username;
        private List<string> _profiles;
        private DateTime _issuedDate;
        private Guid _id;

        public SecurityProfile(Guid id, string username, List<string> profiles, DateTime issuedDate)
        {
            _username = username;
            _profiles = profiles;
            _issuedDate = issuedDate;
            _id = id;
        }

        public Guid ID
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _username;
            }
        }

        public DateTime GetIssuedDate()
        {
            return _issuedDate;
        }

        public IEnumerable<string> GetProfiles()
        {
            // Wraps the list rather than copying it, so callers cannot change it through the
            // result.
            return _profiles.AsReadOnly();
        }

        public string GetShortName()
        {
            // Returns a two-character prefix: "jdoe" gives "jd", and names of two or fewer
            // characters come back whole.
            if (_username.Length > 2) return _username.Substring(0, 2);
            return _username;
        }

        private bool IsDueForAllowedLoginCheck()
        {
            if (_lastAllowedCheck.HasValue)
                return (DateTime.Now - _lastAllowedCheck.Value).TotalSeconds > _allowedLoginInterval;

            return true;
        }

        public bool IsAllowedLogin()
        {
            // Double-checked: the outer test skips the lock while the cache is fresh, and the
            // inner test stops threads waiting on the lock from querying again. The first call
            // always queries, because no check time is recorded yet.
            if (IsDueForAllowedLoginCheck())
            {
                lock (_isAllowedSigninLock)
                {
                    if (IsDueForAllowedLoginCheck())
                    {
                        _lastAllowedCheck = DateTime.Now;
                        _isAllowedSignin = User.IsAllowedLogin(this.ID);
                    }
                }
            }
            return _isAllowedSignin;
        }

        public override string ToString()
        {
            return _username;
        }
    }
}
