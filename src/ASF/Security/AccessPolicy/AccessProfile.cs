using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;
using CALRIBEX.ASF.Security.Claim;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Security.AccessPolicy
{
    /// <summary>
    /// Combines the policies of every user policy and every applicable claim; a single denial from
    /// any of them overrides all allowances.
    /// </summary>
    public class AccessProfile
    {
        private IEnumerable<IUserPolicy> _profiles;
        private IEnumerable<IClaim> _claims;

        public AccessProfile()
        {
            _profiles = new List<IUserPolicy>();
            _claims = new List<IClaim>();
        }

        public AccessProfile(IEnumerable<IUserPolicy> policies, IEnumerable<IClaim> claims)
        {
            _profiles = policies;
            _claims = claims;
        }

        /// <summary>
        /// Null policies from user policies are dropped, while claim policies are added as
        /// returned.
        /// </summary>
        private IEnumerable<IAccessPolicy> GetPolicies(ContentPointer pointer)
        {
            var p1 = _profiles.Select(i => i.GetPolicy(pointer.Mapping)).Where(i => i != null);
            var p2 = _claims.Where(i => i.CanApply(pointer)).Select(i => i.GetPolicy());
            var policies = new List<IAccessPolicy>();
            policies.AddRange(p1);
            policies.AddRange(p2);
            return policies;
        }

        public IEnumerable<SubSelection> GetSubSelections(ContentPointer pointer)
        {
            // Sub-selections are only offered at the root of a class; a pointer with a navigation
            // path gets null, not an empty sequence.
            var p = pointer.NavigationClass.GetPointer();
            var ps = GetPolicies(p);
            if (!pointer.HasNavigationPath)
                return _profiles.Select(i => i.GetSubSelections(pointer.NavigationClass)).Where(i => i != null).SelectMany(i => i);
            return null;
        }

        /// <summary>
        /// Filters from all applicable policies are concatenated, so every filter applies; policies
        /// returning null filters contribute nothing.
        /// </summary>
        public IEnumerable<IDataFilter> GetFilters(ContentPointer pointer)
        {
            var p = pointer.NavigationClass.GetPointer();
            return GetPolicies(p).Select(i => i.GetFilters()).Where(i => i != null).SelectMany(i => i);
        }

        /// <summary>
        /// Deny wins over allow; with no policies at all the result is false.
        /// </summary>
        public bool IsAllowed(ContentPointer pointer, string name)
        {
            var ps = GetPolicies(pointer);
            if (ps.Any(i => i.IsDenied(name)))
                return false;
            return ps.Any(i => i.IsAllowed(name));
        }

        /// <summary>
        /// A pointer with a navigation path is checked per member path; without one, the class-wide
        /// action flags decide.
        /// </summary>
        public bool IsAllowed(ContentPointer pointer, ApplicationAction action)
        {
            var p = GetPolicies(pointer);
            if(pointer.HasNavigationPath)
            {
                var np = pointer.NavigationPath.ToString();
                if (p.Any(i => i.IsDenied(action, np)))
                    return false;
                return p.Any(i => i.IsAllowed(action, np));
            }
            else
            {
                if (p.Any(i => i.IsDenied(action)))
                    return false;
                return p.Any(i => i.IsAllowed(action));
            }
        }
    }
}
