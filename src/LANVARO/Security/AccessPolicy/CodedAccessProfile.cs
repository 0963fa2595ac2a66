/*
 * Holds access rules that a subclass declares in code. Inside Configure the subclass registers
 * entity policies, through builders or ready instances, along with a fallback policy, allowed and
 * denied feature names and API types, and named sub-selections built from data filters. Every
 * lookup calls EnsureConfigured first, so Configure runs under a lock before any rule is read.
 * GetPolicy resolves a class by its exact content type, then by a registered base type, then by
 * the default policy, and caches inherited hits.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.DataFilter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Security.AccessPolicy
{
    /// <summary>
    /// Base for access profiles written in code: subclasses register rules in Configure, which runs
    /// once, lazily, on the first lookup of any kind.
    /// </summary>
    public abstract class CodedAccessProfile : IUserPolicy
    {
        #region policy storage

        /// <summary>
        /// Set only after Configure returns; if Configure throws, this stays false and the next
        /// lookup runs Configure again.
        /// </summary>
        private bool _isConfigured = false;
        /// <summary>
        /// Stays null unless SetDefaultPolicy is called, so GetPolicy returns null for a class that
        /// matches no registration.
        /// </summary>
        private IAccessPolicy _defaultPolicy;
        private List<string> _deniedFeatures = new List<string>(); 
        private List<string> _allowedFeatures = new List<string>();
        private List<Type> _deniedApis = new List<Type>();
        private List<Type> _allowedApis = new List<Type>();
        private object _configureLock = new object();
        private IDictionary<Type, IAccessPolicy> _policies = new ConcurrentDictionary<Type, IAccessPolicy>();
        private Dictionary<Type, List<SubSelection>> _subSelections = new Dictionary<Type, List<SubSelection>>();

        protected abstract void Configure();

        IAccessPolicy IUserPolicy.GetPolicy(Class pointer)
        {
            EnsureConfigured();
            var targetType = pointer.ContentType;
            if (_policies.ContainsKey(targetType))
            {
                return _policies[targetType];
            }
            // With no exact key, this takes every registered type the target inherits from and
            // picks the one with the lowest AmountOfBaseClasses value. When there is none,
            // FirstOrDefault gives null and the method falls through to the default policy.
            var keyType = _policies.Keys.Where(i => targetType.Inherits(i)).OrderBy(i => targetType.AmountOfBaseClasses(i)).FirstOrDefault();
            if (keyType != null)
            {
                var policy = _policies[keyType];
                // Caches the inherited policy under the target type so the next call hits the
                // exact match; the dictionary is concurrent, as this writes outside the configure lock.
                _policies[targetType] = policy;
                return policy;
            }
            return _defaultPolicy;
        }

        private void EnsureConfigured()
        {
            // The outer check skips the lock once configuration is done. The inner check, taken
            // under the lock, stops a thread that was waiting on the lock from running Configure a
            // second time.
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

        #endregion
        #region Input API

        /// <summary>
        /// Registers a builder for T and returns it so the subclass can fill in rules. A type gets
        /// only one policy, whether through Set, SetPoco or SetPolicy, and a second attempt throws
        /// MappingException.
        /// </summary>
        protected CodedAccessPolicyBuilder<T> Set<T>() where T : IEntity
        {
            if (!_policies.ContainsKey(typeof(T)))
            {
                var result = new CodedAccessPolicyBuilder<T>();
                _policies.Add(typeof(T), result);
                return result;
            }
            throw new MappingException(string.Format("The class {0} already has a policy set.", typeof(T).Name));
        }

        protected CodedAccessPolicyPocoBuilder<T> SetPoco<T>() where T : IPoco
        {

            if (!_policies.ContainsKey(typeof(T)))
            {
                var result = new CodedAccessPolicyPocoBuilder<T>();
                _policies.Add(typeof(T), result);
                return result;
            }
            throw new MappingException(string.Format("The class {0} already has a policy set.", typeof(T).Name));
        }

        protected void AllowFeature(string name)
        {
            // Names are lower-cased here and at lookup, so "Export" and "EXPORT" name the same
            // feature; repeats are ignored.
            name = name.ToLower();
            if (!_allowedFeatures.Contains(name))
            {
                _allowedFeatures.Add(name);
            }
        }

        protected void DenyFeature(string name)
        {
            name = name.ToLower();
            if (!_deniedFeatures.Contains(name))
            {
                _deniedFeatures.Add(name);
            }
        }

        /// <summary>
        /// Lookups match the exact type only, so allowing an API does not cover types derived from
        /// it.
        /// </summary>
        protected void AllowApi<T>() where T : API.IApi
        {
            var type = typeof(T);
            if (type != null)
            {
                if (!_allowedApis.Contains(type))
                {
                    _allowedApis.Add(type);
                }
            }
        }

        protected void DenyAPI<T>() where T : API.IApi
        {
            var type = typeof(T);
            if (type != null)
            {
                if (!_deniedApis.Contains(type))
                {
                    _deniedApis.Add(type);
                }
            }
        }
        protected void SetPolicy<T>(IAccessPolicy policy)
            where T : IEntity
        {
            if (!_policies.ContainsKey(typeof(T)))
            {
                _policies.Add(typeof(T), policy);
            }
            else
        {
                throw new MappingException(string.Format("The class {0} already has a policy set.", typeof(T).Name));
            }
        }

        protected void SetDefaultPolicy(IAccessPolicy policy)
        {
            _defaultPolicy = policy;
        }

        protected void RegisterSubSelection<T, TFilter>(string name)
            where T : IEntity
            where TFilter : IDataFilter
        {
            // CreateInstance needs TFilter to have a public parameterless constructor and throws
            // otherwise.
            var filter = (IDataFilter)Activator.CreateInstance(typeof(TFilter));
            RegisterSubSelection<T>(name, filter);
        }

        protected void RegisterSubSelection<T>(string name, IDataFilter filter)
            where T : IEntity
        {
            var mapping = typeof(T).GetMapping();
            var t = typeof(T);
            if (!_subSelections.ContainsKey(t))
            {
                _subSelections.Add(t, new List<SubSelection>());
            }
            // For a mapping named Order and the name "Open", this stores "open" as the name and
            // "Order_Open" as the second value. A type can hold several sub-selections, and
            // repeated names are not checked.
            _subSelections[t].Add(new SubSelection(name.ToLower(), string.Format("{0}_{1}", mapping.Name, name), filter));
        }

        protected void RegisterSubSelection<T>(string name, System.Linq.Expressions.Expression<Func<T, bool>> predicate)
            where T : IEntity
        {
            var filter = new LinqDataFilter<T>(predicate);
            RegisterSubSelection<T>(name, filter);
        }

        protected void RegisterSubSelection<T>(string name, string query, params object[] parameters)
            where T : IEntity
        {
            var filter = new DLinqDataFilter<T>(query, parameters);
            RegisterSubSelection<T>(name, filter);
        }

        #endregion
        #region Output API
        IEnumerable<SubSelection> IUserPolicy.GetSubSelections(Class pointer)
        {
           EnsureConfigured();
           // Gathers the lists of every registered type for which the content type's Inherits
           // check holds and flattens them into one sequence. When nothing matches, the result is
           // empty rather than null.
           return _subSelections.Where(i => pointer.ContentType.Inherits(i.Key)).Select(i => i.Value).SelectMany(i => i);
        }

        bool IUserPolicy.IsDeniedFeature(string name) 
        {
            EnsureConfigured();
            // Null or empty names are never denied, and IsAllowedFeature never allows them either.
            // The allow and deny lists are checked separately, so one name can appear in both.
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                return _deniedFeatures.Contains(name);
            }
            return false;
        }

        bool IUserPolicy.IsAllowedFeature(string name) 
        {
            EnsureConfigured();
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                return _allowedFeatures.Contains(name);
            }
            return false;
        }

        bool IUserPolicy.IsDeniedAPI(Type type) 
        {
            EnsureConfigured();
            return type != null && _deniedApis.Contains(type);
        }
        
        bool IUserPolicy.IsAllowedAPI(Type type) 
        {
            EnsureConfigured();
            return type != null && _allowedApis.Contains(type);
        }

        #endregion
    }
}
