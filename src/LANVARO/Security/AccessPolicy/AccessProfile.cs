/*
 * Decides what a user may do by combining the policies of the user's profiles with claim policies
 * for a specific stored entity. GetPolicies gathers the policies for a content pointer and, when
 * EnableProfileCache is on, keeps them per lower-cased pointer string. The IsAllowed overloads
 * answer feature-name and action questions on top of those policies, and each keeps its own
 * per-pointer result cache. Every yes/no check uses the same rule: any deny wins, otherwise at
 * least one allow is needed, so having no policies means denied. Nothing in this class removes
 * cache entries, so results stay fixed for the life of the instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.DataFilter;
using CALRIBEX.LANVARO.Security.Claim;

namespace CALRIBEX.LANVARO.Security.AccessPolicy
{
    public class AccessProfile
    {
        /// <summary>
        /// The sequence is stored as given and enumerated again on every check.
        /// </summary>
        private IEnumerable<IUserPolicy> _profiles;
        /// <summary>
        /// Serialises cache misses in GetPolicies so that two threads missing at the same time do
        /// not both store a calculation.
        /// </summary>
        private object _profileLock = new object();
        /// <summary>
        /// Keyed first by lower-cased pointer string and then by action; IsAllowed(pointer, action)
        /// fills it.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<ApplicationAction, bool>> _actionCache =
            new ConcurrentDictionary<string, ConcurrentDictionary<ApplicationAction, bool>>();

        private ConcurrentDictionary<string, ConcurrentDictionary<string, bool>> _nameCache =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, bool>>();

        /// <summary>
        /// Policy lists keyed by lower-cased pointer string; entries are added here but never
        /// removed.
        /// </summary>
        private ConcurrentDictionary<string, IEnumerable<IAccessPolicy>> _policyCache =
            new ConcurrentDictionary<string, IEnumerable<IAccessPolicy>>();

        public AccessProfile()
        {
            _profiles = new List<IUserPolicy>();
        }

        public AccessProfile(IEnumerable<IUserPolicy> policies)
        {
            _profiles = policies;
        }

        /// <summary>
        /// Uses double-checked lookup: the first check serves hits without taking the lock, and the
        /// second, inside the lock, stops a duplicate calculation after another thread has filled
        /// the entry.
        /// </summary>
        private IEnumerable<IAccessPolicy> GetPolicies(ContentPointer pointer)
        {
            if (!Application.Current.Configuration.Security.EnableProfileCache)
            {
                return CalculatePolicies(pointer);
            }

            // Lower-casing lets pointers that differ only in case share one cache entry.
            var path = pointer.ToString().ToLower();
            if (_policyCache.ContainsKey(path)) return _policyCache[path];
            lock (_profileLock)
            {
                if (_policyCache.ContainsKey(path)) return _policyCache[path];

                var policies = CalculatePolicies(pointer);
                _policyCache[path] = policies;
                return policies;
            }
        }

        /// <summary>
        /// Adds each profile's non-null policy for the pointer's mapping. For a stored entity with
        /// an identifier, it then loads the entity and adds the policy of every claim for that
        /// content type whose CanApply accepts the entity.
        /// </summary>
        private IEnumerable<IAccessPolicy> CalculatePolicies(ContentPointer pointer)
        {
            var policies = new List<IAccessPolicy>();
            var profilePolicies = (from i in _profiles
                select i.GetPolicy(pointer.Mapping))
                .Where(i => i != null);
            policies.AddRange(profilePolicies);

            if (pointer.HasIdentifier && pointer.IsStored && pointer.Mapping.IsEntityType)
            {
                try
                {
                    // If the entity is missing, ObjectNotFoundException is swallowed and only the
                    // profile policies are returned.
                    var entity = EntityStore.Load(pointer.Identifier);
                    var claimPolicies = from i in Application.Current.Mapping.Security.GetClaims(pointer.Mapping.ContentType)
                        where i.CanApply(entity)
                        select i.GetPolicy();

                    policies.AddRange(claimPolicies);
                }
                catch (ObjectNotFoundException)
                {
                }
            }

            return policies;
        }

        /// <summary>
        /// Only a pointer without a navigation path gets results, which are the sub-selections of
        /// every profile for the navigation class; otherwise the method returns null, which callers
        /// must handle.
        /// </summary>
        public IEnumerable<SubSelection> GetSubSelections(ContentPointer pointer)
        {
            var classPointer = pointer.NavigationClass.GetPointer();
            var policies = GetPolicies(classPointer);
            if (!pointer.HasNavigationPath)
            {
                var list = _profiles
                    .Select(i => i.GetSubSelections(pointer.NavigationClass))
                    .Where(i => i != null)
                    .Select(i => i).SelectMany(i => i);
                return list;
            }

            return null;
        }

        /// <summary>
        /// Filters come from the policies of the pointer's navigation class rather than the pointer
        /// itself, and null filter sets are skipped.
        /// </summary>
        public IEnumerable<IDataFilter> GetFilters(ContentPointer pointer)
        {
            var classPointer = pointer.NavigationClass.GetPointer();
            return GetPolicies(classPointer)
                .Select(i => i.GetFilters())
                .Where(i => i != null)
                .Select(i => i).SelectMany(i => i);
        }
        
        /// <summary>
        /// Returns null when caching is off, which callers take to mean the result must be computed
        /// every time.
        /// </summary>
        private ConcurrentDictionary<ApplicationAction, bool> GetActionCache(ContentPointer pointer)
        {
            if (!Application.Current.Configuration.Security.EnableProfileCache)
            {
                return null;
            }
            var path = pointer.ToString().ToLower();
            return _actionCache.GetOrAdd(path, i => new ConcurrentDictionary<ApplicationAction, bool>());
        }

        private ConcurrentDictionary<string, bool> GetNameCache(ContentPointer pointer)
        {
            if (!Application.Current.Configuration.Security.EnableProfileCache)
            {
                return null;
            }

            var path = pointer.ToString().ToLower();
            return _nameCache.GetOrAdd(path, i => new ConcurrentDictionary<string, bool>());
        }

        /// <summary>
        /// A deny in any profile beats an allow in another, so a profile allowing "export" and one
        /// denying it together give false; no profiles gives false.
        /// </summary>
        public bool IsAllowedFeature(string name)
        {
            if (_profiles.Any(i => i.IsDeniedFeature(name)))
            {
                return false;
            }
            return _profiles.Any(i => i.IsAllowedFeature(name));
        }

        /// <summary>
        /// Applies the same deny-first rule to API types, checked against the profiles directly
        /// rather than against per-pointer policies.
        /// </summary>
        public bool IsAllowedAPI(Type t)
        {
            if (_profiles.Any(i => i.IsDeniedAPI(t)))
            {
                return false;
            }
            return _profiles.Any(i => i.IsAllowedAPI(t));
        }

        /// <summary>
        /// A cache hit returns the stored answer; a miss computes the answer and stores it when
        /// caching is enabled.
        /// </summary>
        public bool IsAllowed(ContentPointer pointer, string name)
        {
            var cache = GetNameCache(pointer);
            if (cache != null && cache.ContainsKey(name))
            {
                return cache[name];
            }

            var allowed = CalculateIsAllowed(pointer, name);
            if (cache != null)
            {
                cache[name] = allowed;
            }
            return allowed;
        }

        public bool IsAllowed(ContentPointer pointer, ApplicationAction action)
        {
            var cache=GetActionCache(pointer);
            if (cache != null && cache.ContainsKey(action))
            {
                return cache[action];
            }
            var allowed = CalculateIsAllowed(pointer, action);
            if (cache != null)
            {
                cache[action] = allowed;
            }
            return allowed;
        }

        /// <summary>
        /// Applies the deny-first rule to the pointer's policies, which include any claim policies.
        /// </summary>
        private bool CalculateIsAllowed(ContentPointer pointer, string name)
        {
            var policies = GetPolicies(pointer);
            if (policies.Any(i => i.IsDeniedFeature(name)))
            {
                return false;
            }
            return policies.Any(i => i.IsAllowedFeature(name));
        }

        /// <summary>
        /// With a navigation path, both checks take the path string, so a deny scoped to one
        /// property path blocks the action only there; without a path, the action-only checks are
        /// used.
        /// </summary>
        private bool CalculateIsAllowed(ContentPointer pointer, ApplicationAction action)
        {
            var policies = GetPolicies(pointer);
            if (pointer.HasNavigationPath)
            {
                var path = pointer.NavigationPath.ToString();
                if (policies.Any(i => i.IsDenied(action, path)))
                {
                    return false;
                }
                return policies.Any(i => i.IsAllowed(action, path));
            }

            if (policies.Any(i => i.IsDenied(action)))
            {
                return false;
            }
            return policies.Any(i => i.IsAllowed(action));
        }
    }
}
