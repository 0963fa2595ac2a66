/*
 * Keeps the security registries: named access policies, key issuer types and claims grouped by
 * entity type. Policies are held as types with a name and title. GetAccessProfile creates
 * instances of those whose names appear in a user's profiles. Claims are instantiated once at
 * registration and grouped by the entity type they report. GetClaims returns those registered for
 * a type or for types it inherits from.
 */
using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.Claim;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class SecurityMapping
    {
        public IEnumerable<UserProfileInformation> GetAccessPolicies()
        {
            // Lists the selectable policies, leaving out any named "fullaccess" in any casing,
            // sorted by title. The query is deferred, so it reflects registrations made before
            // enumeration.
            return _accessPolicies
                .Where(i => !string.Equals(i.Name, "fullaccess", StringComparison.InvariantCultureIgnoreCase))
                .Select(i => new UserProfileInformation
                {
                    Label = i.Title,
                    Name = i.Name
                })
                .OrderBy(i => i.Label);
        }

        private List<AccessPolicyConfigurationItem> _accessPolicies = new List<AccessPolicyConfigurationItem>();
        private Dictionary<string, Type> _keyIssuers = new Dictionary<string, Type>();
        private Dictionary<Type, List<IClaim>> _claims = new Dictionary<Type, List<IClaim>>();

        public void RegisterKeyIssuer(string name, Type type)
        {
            // A null or empty name is ignored silently rather than rejected.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            name = name.ToLower();

            // Names are compared after lower-casing, so "Jwt" and "jwt" count as duplicates and
            // the second throws.
            if (_keyIssuers.ContainsKey(name))
            {
                throw new Exception(string.Format("Key issuer {0} already exists", name));
            }

            _keyIssuers.Add(name, type);
        }

        public void RegisterKeyIssuer<T>(string name) where T : IKeyIssuer
        {
            RegisterKeyIssuer(name, typeof(T));
        }

        public void RegisterAccessPolicy<T>(string name, string title) where T : IUserPolicy
        {
            RegisterAccessPolicy(typeof(T), name, title);
        }

        public void RegisterAccessPolicy(Type type, string name, string title)
        {
            AccessPolicyConfigurationItem item = new AccessPolicyConfigurationItem();
            item.Policy = type;
            item.Name = name;
            item.Title = title;

            // No duplicate check: two policies with the same name are both kept, and both are
            // applied by GetAccessProfile.
            _accessPolicies.Add(item);
        }

        public AccessProfile GetAccessProfile(ISecurityProfile user)
        {
            if(user == null)
            {
                // A null user gets an empty profile rather than an error.
                return new AccessProfile(new List<IUserPolicy>());
            }

            IEnumerable<string> policyNames = user.GetProfiles();

            return new AccessProfile(
              _accessPolicies
                 .Where(i => policyNames.Contains(i.Name))
                 .Select(i =>
                 {
                     // Each call creates fresh policy instances for every registration whose name
                     // the user holds.
                     return (IUserPolicy)Activator.CreateInstance(i.Policy);
                 })
                 .ToList()
                 .AsReadOnly());
        }

        public IEnumerable<IClaim> GetClaims(Type type)
        {
            // Gathers claim lists whose key is the requested type itself or a type that Inherits
            // reports for it, flattened into one sequence.
            return _claims.Where(i => i.Key == type || type.Inherits(i.Key)).SelectMany(i => i.Value);
        }

        public void RegisterClaim(Type type)
        {
            // The claim is instantiated here only to read its EntityType, and that same instance
            // is what gets stored and returned later.
            var claim = (IClaim)Activator.CreateInstance(type);

            if (!_claims.ContainsKey(claim.EntityType))
            {
                _claims.Add(claim.EntityType, new List<IClaim>());
            }

            _claims[claim.EntityType].Add(claim);
        }

        public void RegisterClaim<T>() where T : IClaim
        {
            RegisterClaim(typeof(T));
        }

        /// <summary>
        /// Exposes the live dictionary through a read-only interface, with keys in lower case.
        /// </summary>
        public IReadOnlyDictionary<string, Type> KeyIssuers { get { return _keyIssuers; } }
    }
}
