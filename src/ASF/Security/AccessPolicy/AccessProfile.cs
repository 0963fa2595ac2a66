/*
 * Decides what a user may do with a piece of content by gathering access policies from user
 * policies and from claims and combining them. GetPolicies builds the list for a pointer. Each
 * IsAllowed overload lets a deny from any policy beat every allow. GetFilters and GetSubSelections
 * flatten what the policies supply for the class being navigated to.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;
using CALRIBEX.ASF.Security.Claim;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Security.AccessPolicy
{
    public class AccessProfile
    {
        private IEnumerable<IUserPolicy> _profiles;
        private IEnumerable<IClaim> _claims;

        /// <summary>
        /// With no policies or claims, every IsAllowed check finds nothing and returns false.
        /// </summary>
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
        /// Combines each user policy's answer for the pointer's mapping, with null answers dropped,
        /// and the policy of each claim whose CanApply accepts the pointer. The result is copied
        /// into a list so the several Any calls made by callers don't re-run these queries.
        /// </summary>
        private IEnumerable<IAccessPolicy> GetPolicies(ContentPointer pointer)
        {
            var profilePolicies = _profiles.Select(i => i.GetPolicy(pointer.Mapping)).Where(i => i != null);
            var claimPolicies = _claims.Where(i => i.CanApply(pointer)).Select(i => i.GetPolicy());
            var policies = new List<IAccessPolicy>();
            policies.AddRange(profilePolicies);
            policies.AddRange(claimPolicies);
            return policies;
        }

        public IEnumerable<SubSelection> GetSubSelections(ContentPointer pointer)
        {
            var classPointer = pointer.NavigationClass.GetPointer();
            var policies = GetPolicies(classPointer);
            if (!pointer.HasNavigationPath)
                return _profiles.Select(i => i.GetSubSelections(pointer.NavigationClass)).Where(i => i != null).SelectMany(i => i);
            return null;
        }

        public IEnumerable<IDataFilter> GetFilters(ContentPointer pointer)
        {
            var classPointer = pointer.NavigationClass.GetPointer();
            return GetPolicies(classPointer).Select(i => i.GetFilters()).Where(i => i != null).SelectMany(i => i);
        }

        /// <summary>
        /// Denial wins: one denying policy gives false even if others allow, and with no policy at
        /// all the result is false.
        /// </summary>
        public bool IsAllowed(ContentPointer pointer, string name)
        {
            var policies = GetPolicies(pointer);
            if (policies.Any(i => i.IsDenied(name)))
                return false;
            return policies.Any(i => i.IsAllowed(name));
        }

        public bool IsAllowed(ContentPointer pointer, ApplicationAction action)
        {
            var policies = GetPolicies(pointer);
            // With a navigation path the path-specific checks are used; otherwise only the
            // class-level action checks apply.
            if(pointer.HasNavigationPath)
            {
                var path = pointer.NavigationPath.ToString();
                if (policies.Any(i => i.IsDenied(action, path)))
                    return false;
                return policies.Any(i => i.IsAllowed(action, path));
            }
            else
            {
                if (policies.Any(i => i.IsDenied(action)))
                    return false;
                return policies.Any(i => i.IsAllowed(action));
            }
        }
    }
}
