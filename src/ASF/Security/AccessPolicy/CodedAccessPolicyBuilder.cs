/*
 * Builds the access rules for one entity type T through chained calls, then answers the
 * IAccessPolicy checks from them. Class-wide actions are kept as flag sets: _allowed and _denied,
 * plus the blanket _allowAll and _denyAll. Named features such as Import and Archive are kept as
 * string lists. Per-member actions live in dictionaries keyed by lower-cased navigation paths
 * taken from T's mapping. A path rule given for a non-entity related mapping cascades to each of
 * its properties and relations. Data filters are kept in registration order and handed out
 * read-only.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CALRIBEX.ASF.Security.AccessPolicy
{
    public class CodedAccessPolicyBuilder<T>: IAccessPolicy where T: IEntity
    {
        private List<string> _allowedFeatures = new List<string>();
        private List<string> _deniedFeatures = new List<string>();
        private Dictionary<string, ApplicationAction> _allowedForPath = new Dictionary<string, ApplicationAction>();
        private Dictionary<string, ApplicationAction> _deniedForPath = new Dictionary<string, ApplicationAction>();
        private List<IDataFilter> _filters = new List<IDataFilter>();
        /// <summary>
        /// Create, Read, Update, Delete and Execute combined; Allow() and Deny() apply this to the
        /// class-level sets.
        /// </summary>
        protected const ApplicationAction All = ApplicationAction.Create | ApplicationAction.Read | ApplicationAction.Update | ApplicationAction.Delete | ApplicationAction.Execute;
        private ApplicationAction _allowed;
        private ApplicationAction _denied;
        private ApplicationAction _allowAll;
        private ApplicationAction _denyAll;

        /// <summary>
        /// Duplicates are skipped so each feature name is stored once; matching is case-sensitive.
        /// </summary>
        private void Deny(String name)
        {
            if (!_deniedFeatures.Contains(name))
                _deniedFeatures.Add(name);
        }

        private void Allow(String name)
        {
            if (!_allowedFeatures.Contains(name))
                _allowedFeatures.Add(name);
        }

        /// <summary>
        /// Blanket flags are checked before the class-level and per-path sets, so a bit set here
        /// applies to every path of T as well.
        /// </summary>
        private void DenyAll(ApplicationAction action)
        {
            _denyAll |= action;
        }

        private void AllowAll(ApplicationAction action)
        {
            _allowAll |= action;
        }

        private void Deny(ApplicationAction action)
        {
            _denied |= action;
        }

        private void Allow(ApplicationAction action)
        {
            _allowed |= action;
        }

        /// <summary>
        /// Keys are lower-cased so later lookups, which also lower-case, match regardless of case.
        /// Repeated calls OR new actions into the existing entry: Read and then Update on the same
        /// path leaves Read|Update. Unlike Allow(action, path), this records nothing in the
        /// class-level denied set.
        /// </summary>
        private void Deny(ApplicationAction action, string path)
        {
            path = path.ToLower();
            if (!_deniedForPath.ContainsKey(path))
                _deniedForPath.Add(path, ApplicationAction.None);
            _deniedForPath[path] |= action;
            var pointer = typeof(T).GetMapping().GetPointer().GetPointer(path);
            // When the path ends at a related mapping that is not an entity type, the same actions
            // are applied recursively to every property and relation path beneath it, so the
            // members nested inside it get the same rule.
            if ((pointer.NavigationMapping is IRelatedMapping) && !(pointer.NavigationMapping.IsEntityType))
            {
                var mapping = pointer.NavigationMapping as IRelatedMapping;
                foreach (var property in mapping.Mapping.Properties)
                {
                    var relatedPointer = pointer.GetPointer(property.Name);
                    Deny(action, relatedPointer.NavigationPath.ToString());
                }
                foreach (var relation in mapping.Mapping.Relations)
                {
                    var relatedPointer = pointer.GetPointer(relation.Name);
                    Deny(action, relatedPointer.NavigationPath.ToString());
                }
            }
        }

        private void Allow(ApplicationAction action, string path)
        {
            // Granting an action on a single path also sets it in the class-level allowed set, so
            // IsAllowed(action) without a path then returns true for that action.
            Allow(action);
            path = path.ToLower();
            if (!_allowedForPath.ContainsKey(path))
                _allowedForPath.Add(path, ApplicationAction.None);
            _allowedForPath[path] |= action;

            var pointer = typeof(T).GetMapping().GetPointer().GetPointer(path);
            if((pointer.NavigationMapping is IRelatedMapping) && !(pointer.NavigationMapping.IsEntityType))
            {
                var mapping = pointer.NavigationMapping as IRelatedMapping;
                foreach(var property in mapping.Mapping.Properties)
                {
                    var relatedPointer = pointer.GetPointer(property.Name);
                    Allow(action, relatedPointer.NavigationPath.ToString());
                }
                foreach(var relation in mapping.Mapping.Relations)
                {
                    var relatedPointer = pointer.GetPointer(relation.Name);
                    Allow(action, relatedPointer.NavigationPath.ToString());
                }
            }
        }

        /// <summary>
        /// GetPath turns the member-access lambda into a path, which is then handled like a string
        /// path.
        /// </summary>
        private void Allow(ApplicationAction action, Expression<Func<T, object>> property)
        {
            
            var path = property.GetPath();
            Allow(action, path);
        }

        private void Deny(ApplicationAction action, Expression<Func<T, object>> property)
        {
            var path = property.GetPath();
            Deny(action, path);
        }

        public CodedAccessPolicyBuilder<T> Allow()
        {
            Allow(CodedAccessPolicyBuilder<T>.All);
            return this;
        }

        public CodedAccessPolicyBuilder<T> Deny()
        {
            Deny(CodedAccessPolicyBuilder<T>.All);
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyAllRead()
        {
            DenyAll(ApplicationAction.Read);
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowAllRead()
        {
            AllowAll(ApplicationAction.Read);
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyAllUpdate()
        {
            DenyAll(ApplicationAction.Update);
            return this;
        }

        /// <summary>
        /// Granting update also grants read on every path, matching what AllowUpdate does for a
        /// single member.
        /// </summary>
        public CodedAccessPolicyBuilder<T> AllowAllUpdate()
        {
            AllowAll(ApplicationAction.Read | ApplicationAction.Update);
            return this;
        }
        public CodedAccessPolicyBuilder<T> DenyAllCreate()
        {
            DenyAll(ApplicationAction.Create);
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowAllCreate()
        {
            AllowAll(ApplicationAction.Create);
            return this;
        }

        /// <summary>
        /// Delete has no path-level form; it only touches the class-level sets.
        /// </summary>
        public CodedAccessPolicyBuilder<T> DenyDelete()
        {
            Deny(ApplicationAction.Delete);
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowDelete()
        {
            Allow(ApplicationAction.Delete);
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyImport()
        {
            Deny("Import");
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowImport()
        {
            Allow("Import");
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyArchive()
        {
            Deny("Archive");
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowArchive()
        {
            Allow("Archive");
            return this;
        }

        /// <summary>
        /// AllowUpdate grants Read together with Update on the path, while DenyUpdate denies only
        /// Update, so read access to that member is unaffected.
        /// </summary>
        public CodedAccessPolicyBuilder<T> AllowRead(Expression<Func<T, object>> property)
        {
            Allow(ApplicationAction.Read, property);
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyRead(Expression<Func<T, object>> property)
        {
            Deny(ApplicationAction.Read, property);
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowUpdate(Expression<Func<T, object>> property)
        {
            Allow(ApplicationAction.Read | ApplicationAction.Update, property);
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyUpdate(Expression<Func<T, object>> property)
        {
            Deny(ApplicationAction.Update, property);
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowCreate(Expression<Func<T, object>> property)
        {
            Allow(ApplicationAction.Create, property);
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyCreate(Expression<Func<T, object>> property)
        {
            Deny(ApplicationAction.Create, property);
            return this;
        }

        /// <summary>
        /// Methods are governed by the Execute action on the method's path from GetPath.
        /// </summary>
        public CodedAccessPolicyBuilder<T> DenyMethod(Expression<Action<T>> method)
        {
            var mi = method.GetMemberInfo();
            var path = method.GetPath();
            Deny(ApplicationAction.Execute, path);
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowMethod(Expression<Action<T>> method)
        {
            var mi = method.GetMemberInfo();
            var path = method.GetPath();
            Allow(ApplicationAction.Execute, path);
            return this;
        }

        public CodedAccessPolicyBuilder<T> RegisterFilter(IDataFilter filter)
        {
            _filters.Add(filter);
            return this;
        }

        /// <summary>
        /// This overload has no constraint, so the explicit cast throws InvalidCastException if
        /// TFilter does not implement IDataFilter; TFilter also needs a public parameterless
        /// constructor.
        /// </summary>
        public CodedAccessPolicyBuilder<T> RegisterFilter<TFilter>()
        {
            var filter = (IDataFilter)Activator.CreateInstance<TFilter>();
            RegisterFilter(filter);
            return this;
        }

        public CodedAccessPolicyBuilder<T> RegisterFilter(string expression, params object[] parameters)
        {
            var filter = new DLinqDataFilter<T>(expression, parameters);
            RegisterFilter(filter);
            return this;
        }


        public CodedAccessPolicyBuilder<T> RegisterFilter(Expression<Func<T, bool>> predicate)
        {
            var filter = new LinqDataFilter<T>(predicate);
            RegisterFilter(filter);
            return this;
        }


        /// <summary>
        /// Feature checks are exact, case-sensitive matches on the lists filled by AllowImport,
        /// AllowArchive and their deny counterparts.
        /// </summary>
        bool IAccessPolicy.IsAllowed(string name)
        {
            return _allowedFeatures.Contains(name);
        }

        /// <summary>
        /// HasFlag needs every bit of the requested action to be set: with _allowed = Read|Update,
        /// a check for Read passes but one for Read|Delete fails.
        /// </summary>
        bool IAccessPolicy.IsAllowed(ApplicationAction action)
        {
            if (_allowAll.HasFlag(action))
                return true;
            return _allowed.HasFlag(action);
        }

        /// <summary>
        /// A null or empty path is never allowed, and the matching IsDenied treats it as denied, so
        /// such a path fails either way. A blanket allow grants every path; otherwise the
        /// lower-cased path needs its own entry containing the action.
        /// </summary>
        bool IAccessPolicy.IsAllowed(ApplicationAction action, string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            path = path.ToLower();
            if (_allowAll.HasFlag(action))
                return true;
            if (!_allowedForPath.ContainsKey(path))
                return false;
            return _allowedForPath[path].HasFlag(action);
        }

        bool IAccessPolicy.IsDenied(string name)
        {
            return _deniedFeatures.Contains(name);
        }

        /// <summary>
        /// A class-level denial exists only once Deny(), DenyDelete or one of the DenyAll methods
        /// has set a bit.
        /// </summary>
        bool IAccessPolicy.IsDenied(ApplicationAction action)
        {
            if (_denyAll.HasFlag(action))
                return true;
            return _denied.HasFlag(action);
        }

        bool IAccessPolicy.IsDenied(ApplicationAction action, string path)
        {
            if (string.IsNullOrEmpty(path))
                return true;
            path = path.ToLower();
            if (_denyAll.HasFlag(action))
                return true;
            if (!_deniedForPath.ContainsKey(path))
                return false;
            return _deniedForPath[path].HasFlag(action);
        }

        /// <summary>
        /// Returned read-only so callers cannot add to the registered filters; with none registered
        /// the result is an empty collection, not null.
        /// </summary>
        IEnumerable<IDataFilter> IAccessPolicy.GetFilters()
        {
            return _filters.AsReadOnly();
        }
    }
}
