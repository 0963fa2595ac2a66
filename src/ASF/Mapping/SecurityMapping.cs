/*
 * Registers key issuer types, access policy types and claim instances, then builds an
 * AccessProfile for a user from the policies their profiles name plus every registered claim.
 */
using CALRIBEX.ASF.Security.AccessPolicy;
using CALRIBEX.ASF.Security.Claim;
using CALRIBEX.ASF.Security.KeyIssuer;
using CALRIBEX.ASF.Security.Principal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Mapping
{
    public class SecurityMapping
    {
        private List<AccessPolicyConfigurationItem> _accessPolicies = new List<AccessPolicyConfigurationItem>();
        private Dictionary<string, Type> _keyIssuers = new Dictionary<string, Type>();

        private List<IClaim> _claims = new List<IClaim>();

        /// <summary>
        /// Names are lowercased before the duplicate check, so "Main" and "main" collide and throw,
        /// while a null or empty name is silently skipped.
        /// </summary>
        public void RegisterKeyIssuer(string name, Type type)
        {
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                if (_keyIssuers.ContainsKey(name))
                {
                    throw new Exception(String.Format("Key issuer {0} already exists", name));
                }
                
                _keyIssuers.Add(name, type);
            }
        }

        public void RegisterKeyIssuer<T>(string name) where T : IKeyIssuer
        {
            RegisterKeyIssuer(name, typeof(T));
        }

        public void RegisterAccessPolicy<T>(string name, string title) where T : IUserPolicy
        {
            RegisterAccessPolicy(typeof(T), name, title);
        }

        /// <summary>
        /// No uniqueness check here, so a name registered twice yields two policy instances in
        /// GetAccessProfile.
        /// </summary>
        public void RegisterAccessPolicy(Type type, string name, string title)
        {
            AccessPolicyConfigurationItem item = new AccessPolicyConfigurationItem();
            item.Policy = type;
            item.Name = name;
            item.Title = title;
            _accessPolicies.Add(item);
        }

        /// <summary>
        /// A null user gets an empty profile. Otherwise names match the user's profile names
        /// exactly and case-sensitively, and each match gets a fresh instance through its
        /// parameterless constructor on every call. Claims are the shared objects built at
        /// registration.
        /// </summary>
        public AccessProfile GetAccessProfile(ISecurityProfile user)
        {
            if (user == null)
            {
                return new AccessProfile(new List<IUserPolicy>(), new List<IClaim>());
            }
            IEnumerable<string> policyNames = user.GetProfiles();
            return new AccessProfile(
                _accessPolicies.Where(i => policyNames.Contains(i.Name)).Select(i => (IUserPolicy)Activator.CreateInstance(i.Policy)).ToList().AsReadOnly(),
                _claims.AsReadOnly());
        }

        /// <summary>
        /// The claim is created once here, so every later access profile receives this same object.
        /// </summary>
        public void RegisterClaim(Type type)
        {
            IClaim claim = (IClaim)Activator.CreateInstance(type);
            _claims.Add(claim);
        }

        public void RegisterClaim<T>() where T:IClaim
        {
            RegisterClaim(typeof(T));
        }
        
        /// <summary>
        /// Keys are the lowercased names stored by RegisterKeyIssuer.
        /// </summary>
        public IReadOnlyDictionary<string, Type> KeyIssuers => _keyIssuers;

    }
}
