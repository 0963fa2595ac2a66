/*
 * Base for user policies defined in code: a subclass's Configure registers one IAccessPolicy per
 * entity type, an optional default policy, and named sub-selections. Configure runs lazily and
 * once, on the first GetPolicy or GetSubSelections call, and lookups then read the filled
 * dictionaries. Policy lookup falls back from the exact content type to a registered base type and
 * finally to the default.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Security.AccessPolicy
{
    public abstract class CodedAccessProfile: IUserPolicy
    {
        /// <summary>
        /// Guards the one-time call to Configure across threads.
        /// </summary>
        private object _configureLock = new object();
        private Dictionary<Type, IAccessPolicy> _policies = new Dictionary<Type, IAccessPolicy>();
        private Dictionary<Type, List<SubSelection>> _subSelections = new Dictionary<Type, List<SubSelection>>();
        private bool _isConfigured;
        private IAccessPolicy _defaultPolicy;

        protected abstract void Configure();

        IAccessPolicy IUserPolicy.GetPolicy(Class pointer)
        {
            EnsureConfigured();
            var targetType = pointer.ContentType;
            if (_policies.ContainsKey(targetType))
                return _policies[targetType];
            // If the exact class type is not found, selects the closer type on the inheritance tree.
            var candidates = _policies.Keys.Where(i => targetType.Inherits(i)).OrderBy(i => targetType.AmountOfBaseClasses(i));
            var keyType = candidates.FirstOrDefault();
            if (keyType != null)
                return _policies[keyType];
            // Returns the default policy or null.
            return _defaultPolicy;
        }

        /// <summary>
        /// The unlocked test skips the lock once configuration is done, and the second test inside
        /// the lock stops a waiting thread from running Configure again. The flag is set only after
        /// Configure returns, so if Configure throws, the next call retries.
        /// </summary>
        private void EnsureConfigured()
        {
            if (!_isConfigured)
            {
                lock (_configureLock)
                {
                    if (!_isConfigured)
                    {
                        Configure();
                        _isConfigured = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each entity type can hold one policy; a second Set or SetPolicy for the same type throws
        /// MappingException. The new builder is returned so Configure can chain rules onto it.
        /// </summary>
        protected CodedAccessPolicyBuilder<T> Set<T>() where T: IEntity
        {
            if (!_policies.ContainsKey(typeof(T)))
            {
                var policy = new CodedAccessPolicyBuilder<T>();
                _policies.Add(typeof(T), policy);
                return policy;
            }
            throw new MappingException($"The class {typeof(T).Name} already has a policy set.");
        }

        protected void SetPolicy<T>(IAccessPolicy policy) where T: IEntity
        {
            if (!_policies.ContainsKey(typeof(T)))
            {
                _policies.Add(typeof(T), policy);
                return;
            }
            throw new MappingException($"The class {typeof(T).Name} already has a policy set.");
        }

        /// <summary>
        /// A later call replaces the earlier default; with no default, an unmatched type gets null,
        /// which AccessProfile discards.
        /// </summary>
        protected void SetDefaultPolicy(IAccessPolicy policy)
        {
            _defaultPolicy = policy;
        }

        protected void RegisterSubSelection<T,TFilter>(string name) where T: IEntity where TFilter: IDataFilter
        {
            var filter = Activator.CreateInstance(typeof(TFilter)) as IDataFilter;
            RegisterSubSelection<T>(name, filter);
        }

        /// <summary>
        /// The name is lower-cased for the first SubSelection argument and joined with the mapping
        /// name for the second: mapping Order with name Open gives open and Order_Open. Entries are
        /// appended without any check for duplicates.
        /// </summary>
        protected void RegisterSubSelection<T>(string name, IDataFilter filter) where T : IEntity
        {
            var mapping = typeof(T).GetMapping();
            var t = typeof(T);
            if (!_subSelections.ContainsKey(t))
                _subSelections.Add(t, new List<SubSelection>());
            _subSelections[t].Add(new SubSelection(name.ToLower(), $"{mapping.Name}_{name}", filter));
        }

        protected void RegisterSubSelection<T>(string name, System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T: IEntity
        {
            var filter = new LinqDataFilter<T>(predicate);
            RegisterSubSelection<T>(name, filter);
        }

        protected void RegisterSubSelection<T>(string name, string query, params object[] parameters) where T : IEntity
        {
            var filter = new DLinqDataFilter<T>(query, parameters);
            RegisterSubSelection<T>(name, filter);
        }

        IEnumerable<SubSelection> IUserPolicy.GetSubSelections(Class pointer)
        {
            EnsureConfigured();
            return _subSelections.Where(i => pointer.ContentType.Inherits(i.Key)).Select(i => i.Value).SelectMany(i => i);
        }
    }
}
