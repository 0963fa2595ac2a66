/*
 * Holds the access rules for an entity type T, set up through chained calls and answered through
 * IAccessPolicy. Each builder call ORs ApplicationAction flags into type-level fields, into
 * per-path dictionaries keyed by lowercased member paths, or into lists of named features. Path
 * rules on a non-entity related mapping are copied down to each of its properties and relations.
 * The IAccessPolicy methods only read this state, so every rule should be added before the policy
 * is queried. Later calls change the answers, because nothing freezes the state.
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
    public class CodedAccessPolicyBuilder<T> : IAccessPolicy
        where T : IEntity
    {
        protected const ApplicationAction All = ApplicationAction.Create
            | ApplicationAction.Read
            | ApplicationAction.Update
            | ApplicationAction.Delete
            | ApplicationAction.Execute;

        /// <summary>
        /// Type-level flags. Allow()/Deny() and AllowDelete/DenyDelete set them, and every per-path
        /// Allow also ORs its action into _allowed.
        /// </summary>
        ApplicationAction _allowed;
        ApplicationAction _denied;
        /// <summary>
        /// Blanket flags. A set bit here makes the path checks answer for every path, so no
        /// per-path entry is needed.
        /// </summary>
        ApplicationAction _allowAll;
        ApplicationAction _denyAll;
        /// <summary>
        /// Feature names are stored once each and matched by List.Contains with default string
        /// equality, which is exact and case-sensitive.
        /// </summary>
        List<string> _allowedFeatures = new List<string>();
        List<string> _deniedFeatures = new List<string>();
        /// <summary>
        /// Keys are lowercased paths. Values are the OR of every action ever applied to that path,
        /// so repeated or overlapping calls only add bits and never remove them.
        /// </summary>
        Dictionary<string, ApplicationAction> _allowedForPath = new Dictionary<string, ApplicationAction>();
        Dictionary<string, ApplicationAction> _deniedForPath = new Dictionary<string, ApplicationAction>();
        /// <summary>
        /// Consulted only by IsAllowed(action, path), and only when _allowAll covers the action. It
        /// carves single paths out of a blanket allow.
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
        /// Records the deny for the path, then walks into the member it points at. For example,
        /// Deny(Read, "Address") on a non-entity Address mapping also denies "Address.Street" and
        /// each other member, recursing further through nested non-entity members.
        /// </summary>
        void Deny(ApplicationAction action, string path)
        {
            // Lowercasing here and in the IsAllowed/IsDenied lookups makes path matching
            // case-insensitive.
            path = path.ToLower();
            if (!_deniedForPath.ContainsKey(path))
            {
                _deniedForPath.Add(path, ApplicationAction.None);
            }
            _deniedForPath[path] |= action;

            // Resolves the path against T's mapping from its root pointer, which supplies the
            // child pointers used for recursion.
            var pointer = typeof(T).GetMapping().GetPointer().GetPointer((Path)path);
            // Recursion stops at entity-type relations, so a rule on a navigation to another
            // entity covers only that navigation path and not the related entity's members.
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
        /// Same cascade as Deny(action, path), but it also grants the action at type level first.
        /// </summary>
        void Allow(ApplicationAction action, string path)
        {
            // As a result, IsAllowed(action) without a path turns true once any single path is
            // allowed. The recursive calls repeat this harmlessly, since OR is idempotent.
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
        /// The lambda is turned into a member path string, so x =&gt; x.Name yields a path that is
        /// then lowercased and stored like any string path.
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
        /// Marks paths to exclude from an AllowAll grant, cascading through non-entity members the
        /// same way Allow and Deny do.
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
        /// Sets _allowed rather than _allowAll. IsAllowed(action) becomes true for every action,
        /// but IsAllowed(action, path) still needs an explicit path entry.
        /// </summary>
        public CodedAccessPolicyBuilder<T> Allow()
        {
            Allow(ApplicationAction.Create | ApplicationAction.Read | ApplicationAction.Update | ApplicationAction.Delete | ApplicationAction.Execute);
            return this;
        }

        public CodedAccessPolicyBuilder<T> Deny()
        {
            Deny(ApplicationAction.Create | ApplicationAction.Read | ApplicationAction.Update | ApplicationAction.Delete | ApplicationAction.Execute);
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
        /// The blanket update grant carries Read with it, so IsAllowed(Read, anyPath) also returns
        /// true after this call.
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
        /// Type-level only. It does not touch _denyAll, so IsDenied(Delete, path) is unaffected.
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

        /// <summary>
        /// Feature switches are plain strings that IsAllowedFeature/IsDeniedFeature compare
        /// exactly, so callers must ask with the same spelling and case.
        /// </summary>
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

        public CodedAccessPolicyBuilder<T> DenyCustomExport()
        {
            Deny("Export");
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowCustomExport()
        {
            Allow("Export");
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowViewTimeline()
        {
            Allow("Timeline.View");
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowCommentToTimeline()
        {
            Allow("Timeline.Comment");
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyViewTimeline()
        {
            Deny("Timeline.View");
            return this;
        }

        public CodedAccessPolicyBuilder<T> DenyCommentToTimeline()
        {
            Deny("Timeline.Comment");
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

        public CodedAccessPolicyBuilder<T> DenyUnArchive()
        {
            Deny("UnArchive");
            return this;
        }

        public CodedAccessPolicyBuilder<T> AllowUnArchive()
        {
            Allow("UnArchive");
            return this;
        }

        /// <summary>
        /// Has an effect only together with AllowAllRead or AllowAllUpdate. Without a blanket read
        /// grant, IsAllowed(Read, path) never reads _notSetForPath.
        /// </summary>
        public CodedAccessPolicyBuilder<T> NotSetRead(Expression<Func<T, object>> property)
        {
            NotSet(ApplicationAction.Read, property);
            return this;
        }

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

        public CodedAccessPolicyBuilder<T> NotSetUpdate(Expression<Func<T, object>> property)
        {
            NotSet(ApplicationAction.Update, property);
            return this;
        }

        /// <summary>
        /// Grants Read together with Update on the path, so the path entry becomes Read|Update.
        /// DenyUpdate, by contrast, records only Update.
        /// </summary>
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

        public CodedAccessPolicyBuilder<T> NotSetCreate(Expression<Func<T, object>> property)
        {
            NotSet(ApplicationAction.Create, property);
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
        /// A method rule is an Execute rule on the path taken from the call expression. It is
        /// stored in the same per-path dictionaries as property rules.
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
        /// Activator.CreateInstance&lt;TFilter&gt; throws if TFilter has no public parameterless
        /// constructor. The cast throws if TFilter does not implement IDataFilter.
        /// </summary>
        public CodedAccessPolicyBuilder<T> RegisterFilter<TFilter>()
        {
            IDataFilter filter = (IDataFilter)Activator.CreateInstance<TFilter>();
            RegisterFilter(filter);
            return this;
        }

        /// <summary>
        /// Wraps a string expression and its parameters as a DLinqDataFilter over T. Filters
        /// accumulate in registration order, and duplicates are kept.
        /// </summary>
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

        #region IAccessPolicy

        /// <summary>
        /// Looks only at the allowed list, so a name can be both allowed and denied at once.
        /// Weighing the two answers is left to the caller.
        /// </summary>
        bool IAccessPolicy.IsAllowedFeature(string name)
        {
            return _allowedFeatures.Contains(name);
        }

        /// <summary>
        /// HasFlag needs every bit of action to be set. After AllowAllRead alone, IsAllowed(Read |
        /// Update) is false. ApplicationAction.None always yields true.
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
        /// Null or empty paths are never allowed. Type-level _allowed is not consulted here, only
        /// _allowAll and the per-path entries.
        /// </summary>
        bool IAccessPolicy.IsAllowed(ApplicationAction action, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            path = path.ToLower();

            // Under a blanket grant every path passes unless NotSet flagged it. For example,
            // AllowAllRead plus NotSetRead(x => x.Secret) makes IsAllowed(Read, "secret") false
            // and IsAllowed(Read, "name") true.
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
        /// The reverse of IsAllowed: a null or empty path counts as denied. _denyAll wins over any
        /// path entry, and type-level _denied is ignored.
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
        /// Returns a read-only view over the live list, so filters registered afterwards show up
        /// through an earlier result.
        /// </summary>
        IEnumerable<IDataFilter> IAccessPolicy.GetFilters()
        {
            return _filters.AsReadOnly();
        }

        #endregion
    }
}
