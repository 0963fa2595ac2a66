/*
 * Holds the access rules for a POCO type T, set up through chained calls and answered through
 * IAccessPolicy. Builder calls OR ApplicationAction flags into type-level fields, into lowercased
 * per-path dictionaries, or into feature lists. Path rules cascade through non-entity related
 * mappings. Its only named features are the two timeline switches, and it has no method or filter
 * registration. All state is mutable, so rules should be complete before the policy is queried.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.DataFilter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Security.AccessPolicy
{
    public class CodedAccessPolicyPocoBuilder<T> : IAccessPolicy
        where T : IPoco
    {
        protected const ApplicationAction All = ApplicationAction.Create
            | ApplicationAction.Read
            | ApplicationAction.Update
            | ApplicationAction.Delete
            | ApplicationAction.Execute;

        /// <summary>
        /// Type-level flags, also raised by every per-path Allow, which ORs its action into
        /// _allowed.
        /// </summary>
        ApplicationAction _allowed;
        ApplicationAction _denied;
        /// <summary>
        /// Blanket flags that let the path checks decide without any per-path entry.
        /// </summary>
        ApplicationAction _allowAll;
        ApplicationAction _denyAll;
        /// <summary>
        /// Distinct feature names, compared exactly and case-sensitively by List.Contains.
        /// </summary>
        List<string> _allowedFeatures = new List<string>();
        List<string> _deniedFeatures = new List<string>();
        /// <summary>
        /// Lowercased paths mapped to the OR of all actions applied to them. Bits are only ever
        /// added.
        /// </summary>
        Dictionary<string, ApplicationAction> _allowedForPath = new Dictionary<string, ApplicationAction>();
        Dictionary<string, ApplicationAction> _deniedForPath = new Dictionary<string, ApplicationAction>();
        /// <summary>
        /// Only read when _allowAll covers the queried action. It lists paths excluded from that
        /// blanket grant.
        /// </summary>
        Dictionary<string, ApplicationAction> _notSetForPath = new Dictionary<string, ApplicationAction>();
        List<IDataFilter> _filters = new List<IDataFilter>();

        void Deny(string name)
        {
            if (!_deniedFeatures.Contains(name))
            {
                _deniedFeatures.Add(name);
            }
        }

        void Allow(string name)
        {
            if (!_allowedFeatures.Contains(name))
            {
                _allowedFeatures.Add(name);
            }
        }

        void DenyAll(ApplicationAction action)
        {
            _denyAll |= action;
        }

        void AllowAll(ApplicationAction action)
        {
            _allowAll |= action;
        }

        void Deny(ApplicationAction action)
        {
            _denied |= action;
        }

        void Allow(ApplicationAction action)
        {
            _allowed |= action;
        }

        /// <summary>
        /// Stores the deny, then resolves the path against T's mapping. If the target is a related
        /// non-entity mapping, it applies the same deny to each property and relation path beneath
        /// it, recursively.
        /// </summary>
        void Deny(ApplicationAction action, string path)
        {
            // Paths are lowercased on both store and lookup, so matching ignores case.
            path = path.ToLower();
            if (!_deniedForPath.ContainsKey(path))
            {
                _deniedForPath.Add(path, ApplicationAction.None);
            }
            _deniedForPath[path] |= action;

            var pointer = typeof(T).GetMapping().GetPointer().GetPointer((Path)path);
            // Related entity types end the cascade. Only non-entity members are expanded.
            if (pointer.NavigationMapping is IRelatedMapping && !pointer.NavigationMapping.IsEntityType)
            {
                var mapping = pointer.NavigationMapping as IRelatedMapping;
                foreach (var property in mapping.Mapping.Properties)
                {
                    var relatedPointer = pointer.GetPointer((Path)property.Name);
                    Deny(action, relatedPointer.NavigationPath.ToString());
                }
                foreach (var relation in mapping.Mapping.Relations)
                {
                    var relatedPointer = pointer.GetPointer((Path)relation.Name);
                    Deny(action, relatedPointer.NavigationPath.ToString());
                }
            }
        }

        /// <summary>
        /// Besides recording the path, this grants the action at type level. IsAllowed(action)
        /// without a path then returns true even though only one path was allowed.
        /// </summary>
        void Allow(ApplicationAction action, string path)
        {
            Allow(action);
            path = path.ToLower();
            if (!_allowedForPath.ContainsKey(path))
            {
                _allowedForPath.Add(path, ApplicationAction.None);
            }

            _allowedForPath[path] |= action;

            var pointer = typeof(T).GetMapping().GetPointer().GetPointer((Path)path);
            if (pointer.NavigationMapping is IRelatedMapping && !pointer.NavigationMapping.IsEntityType)
            {
                var mapping = pointer.NavigationMapping as IRelatedMapping;
                foreach (var property in mapping.Mapping.Properties)
                {
                    var relatedPointer = pointer.GetPointer((Path)property.Name);
                    Allow(action, relatedPointer.NavigationPath.ToString());
                }
                foreach (var relation in mapping.Mapping.Relations)
                {
                    var relatedPointer = pointer.GetPointer((Path)relation.Name);
                    Allow(action, relatedPointer.NavigationPath.ToString());
                }
            }
        }

        /// <summary>
        /// Derives the member path from the lambda, for example x =&gt; x.Total, then stores it
        /// through the string overload.
        /// </summary>
        void Allow(ApplicationAction action, Expression<Func<T, object>> property)
        {
            var path = property.GetPath();
            Allow(action, path);
        }

        void Deny(ApplicationAction action, Expression<Func<T, object>> property)
        {
            var path = property.GetPath();
            Deny(action, path);
        }

        /// <summary>
        /// Records exclusions from a blanket allow, cascading into non-entity members like Allow
        /// and Deny.
        /// </summary>
        void NotSet(ApplicationAction action, string path)
        {
            path = path.ToLower();
            if (!_notSetForPath.ContainsKey(path))
            {
                _notSetForPath.Add(path, ApplicationAction.None);
            }
            _notSetForPath[path] |= action;

            var pointer = typeof(T).GetMapping().GetPointer().GetPointer((Path)path);
            if (pointer.NavigationMapping is IRelatedMapping && !pointer.NavigationMapping.IsEntityType)
            {
                var mapping = pointer.NavigationMapping as IRelatedMapping;
                foreach (var property in mapping.Mapping.Properties)
                {
                    var relatedPointer = pointer.GetPointer((Path)property.Name);
                    NotSet(action, relatedPointer.NavigationPath.ToString());
                }
                foreach (var relation in mapping.Mapping.Relations)
                {
                    var relatedPointer = pointer.GetPointer((Path)relation.Name);
                    NotSet(action, relatedPointer.NavigationPath.ToString());
                }
            }
        }

        void NotSet(ApplicationAction action, Expression<Func<T, object>> property)
        {
            var path = property.GetPath();
            NotSet(action, path);
        }

        /// <summary>
        /// Raises the type-level flags only. Path checks still require explicit path entries or a
        /// blanket grant.
        /// </summary>
        public CodedAccessPolicyPocoBuilder<T> Allow()
        {
            Allow(ApplicationAction.Create | ApplicationAction.Read | ApplicationAction.Update | ApplicationAction.Delete | ApplicationAction.Execute);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> Deny()
        {
            Deny(ApplicationAction.Create | ApplicationAction.Read | ApplicationAction.Update | ApplicationAction.Delete | ApplicationAction.Execute);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyAllRead()
        {
            DenyAll(ApplicationAction.Read);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> AllowAllRead()
        {
            AllowAll(ApplicationAction.Read);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyAllUpdate()
        {
            DenyAll(ApplicationAction.Update);
            return this;
        }

        /// <summary>
        /// The blanket update also grants blanket read.
        /// </summary>
        public CodedAccessPolicyPocoBuilder<T> AllowAllUpdate()
        {
            AllowAll(ApplicationAction.Read | ApplicationAction.Update);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyAllCreate()
        {
            DenyAll(ApplicationAction.Create);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> AllowAllCreate()
        {
            AllowAll(ApplicationAction.Create);
            return this;
        }

        /// <summary>
        /// Affects IsDenied(Delete) only, not the path-level check.
        /// </summary>
        public CodedAccessPolicyPocoBuilder<T> DenyDelete()
        {
            Deny(ApplicationAction.Delete);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> AllowDelete()
        {
            Allow(ApplicationAction.Delete);
            return this;
        }

        /// <summary>
        /// Stored as an exact string that IsAllowedFeature must be asked with verbatim.
        /// </summary>
        public CodedAccessPolicyPocoBuilder<T> AllowViewTimeline()
        {
            Allow("Timeline.View");
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> AllowCommentToTimeline()
        {
            Allow("Timeline.Comment");
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyViewTimeline()
        {
            Deny("Timeline.View");
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyCommentToTimeline()
        {
            Deny("Timeline.Comment");
            return this;
        }

        /// <summary>
        /// Meaningful only after a blanket read grant. Otherwise the path check looks solely at
        /// _allowedForPath.
        /// </summary>
        public CodedAccessPolicyPocoBuilder<T> NotSetRead(Expression<Func<T, object>> property)
        {
            NotSet(ApplicationAction.Read, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> AllowRead(Expression<Func<T, object>> property)
        {
            Allow(ApplicationAction.Read, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyRead(Expression<Func<T, object>> property)
        {
            Deny(ApplicationAction.Read, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> NotSetUpdate(Expression<Func<T, object>> property)
        {
            NotSet(ApplicationAction.Update, property);
            return this;
        }

        /// <summary>
        /// The path receives Read|Update, whereas DenyUpdate records only Update.
        /// </summary>
        public CodedAccessPolicyPocoBuilder<T> AllowUpdate(Expression<Func<T, object>> property)
        {
            Allow(ApplicationAction.Read | ApplicationAction.Update, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyUpdate(Expression<Func<T, object>> property)
        {
            Deny(ApplicationAction.Update, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> NotSetCreate(Expression<Func<T, object>> property)
        {
            NotSet(ApplicationAction.Create, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> AllowCreate(Expression<Func<T, object>> property)
        {
            Allow(ApplicationAction.Create, property);
            return this;
        }

        public CodedAccessPolicyPocoBuilder<T> DenyCreate(Expression<Func<T, object>> property)
        {
            Deny(ApplicationAction.Create, property);
            return this;
        }

        #region IAccessPolicy

        /// <summary>
        /// Independent of the denied list, so the same name may be both allowed and denied.
        /// </summary>
        bool IAccessPolicy.IsAllowedFeature(string name)
        {
            return _allowedFeatures.Contains(name);
        }

        /// <summary>
        /// HasFlag needs all bits of action. After AllowAllRead only, a Read|Create query is false.
        /// </summary>
        bool IAccessPolicy.IsAllowed(ApplicationAction action)
        {
            if (_allowAll.HasFlag(action))
            {
                return true;
            }
            return _allowed.HasFlag(action);
        }

        /// <summary>
        /// A null or empty path is refused. With a blanket grant, a path fails only where NotSet
        /// flagged that action. Otherwise the path needs its own entry.
        /// </summary>
        bool IAccessPolicy.IsAllowed(ApplicationAction action, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            path = path.ToLower();

            if (_allowAll.HasFlag(action))
            {
                return (!_notSetForPath.ContainsKey(path) || !_notSetForPath[path].HasFlag(action));
            }
            if (!_allowedForPath.ContainsKey(path))
            {
                return false;
            }
            return _allowedForPath[path].HasFlag(action);

        }

        bool IAccessPolicy.IsDeniedFeature(string name)
        {
            return _deniedFeatures.Contains(name);
        }

        bool IAccessPolicy.IsDenied(ApplicationAction action)
        {
            if (_denyAll.HasFlag(action))
            {
                return true;
            }
            return _denied.HasFlag(action);
        }

        /// <summary>
        /// A null or empty path counts as denied. _denyAll overrides any path entry, and _denied is
        /// not consulted.
        /// </summary>
        bool IAccessPolicy.IsDenied(ApplicationAction action, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return true;
            }

            path = path.ToLower();

            if (_denyAll.HasFlag(action))
            {
                return true;
            }
            if (!_deniedForPath.ContainsKey(path))
            {
                return false;
            }
            return _deniedForPath[path].HasFlag(action);
        }

        /// <summary>
        /// Returns a read-only wrapper around the live filter list.
        /// </summary>
        IEnumerable<IDataFilter> IAccessPolicy.GetFilters()
        {
            return _filters.AsReadOnly();
        }

        #endregion
    }
}
