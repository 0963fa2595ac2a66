/*
 * Stores and reads entities through the adapter that AdapterFactory supplies. Reads and lazy
 * writes use the non-eager adapter, and eager writes use the eager one. Each insert, update or
 * delete runs the entity's hooks and the type's listeners around validation and the adapter call.
 * A lazy save is remembered in a Session kept in the current application's cache, and Flush tells
 * those entities they are committed. The Session also keeps the values last saved for each entity,
 * so that a second update in the same unit of work reports only what changed since the first.
 * BeginTransaction, Flush and Rollback each replace the Session with an empty one.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using CALRIBEX.LANVARO.Adapter;
using CALRIBEX.LANVARO.Mapping;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Stores entities through the storage adapter of the current unit of work (see
    /// AdapterFactory). It calls the entity's hooks and the registered event listeners around each
    /// insert, update and delete, refuses entities that are not valid, and tells them when the
    /// unit of work that stored them is committed.
    /// </summary>
    public static class EntityStore
    {
        /// <summary>
        /// The entities saved in the current unit of work, to be told when it is committed.
        /// </summary>
        private class Session
        {
            /// <summary>
            /// Stored adds an entity here only when Contains finds no equal one, so an entity saved
            /// several times in a unit of work is told once that it is committed.
            /// </summary>
            public List<IEntity> Saved = new List<IEntity>();

            /// <summary>
            /// The persistent values of the entities as this unit of work last saved them.
            /// </summary>
            public Dictionary<IEntity, IDictionary<string, object>> Values = new Dictionary<IEntity, IDictionary<string, object>>(ReferenceEqualityComparer.Instance);
        }

        /// <summary>
        /// Reads the Session from the current application's cache. When none is there, it creates
        /// an empty one and caches it, so callers that see the same cache share Saved and Values.
        /// </summary>
        private static Session Current
        {
            get
            {
                var session = Application.Current.Cache.GetValue<Session>();
                if (session == null)
                {
                    session = new Session();
                    Application.Current.Cache.SetValue(session);
                }
                return session;
            }
        }

        #region Units of work

        public static void BeginTransaction()
        {
            AdapterFactory.BeginTransaction();
            // A fresh Session keeps entities and values from an earlier unit of work out of this
            // one.
            Application.Current.Cache.SetValue(new Session());
        }

        public static void Flush()
        {
            // The adapter writes first. If it throws, the Session stays as it is and nothing is
            // told it is committed.
            AdapterFactory.Flush();
            // The list is copied and the Session replaced before any notice goes out. A hook or
            // listener that saves again during a notice is then recorded in the new Session, and
            // the list being walked does not change.
            var saved = Current.Saved.ToList();
            Application.Current.Cache.SetValue(new Session());
            foreach (var entity in saved)
            {
                NotifyCommitted(entity);
            }
        }

        public static void Rollback()
        {
            AdapterFactory.Rollback();
            // Dropping the Session means rolled-back entities are never told they are committed,
            // and their remembered values are forgotten.
            Application.Current.Cache.SetValue(new Session());
        }

        #endregion

        #region Reading

        public static IQueryable Query(Type type)
        {
            return AdapterFactory.GetAdapter(false).Query(type, false);
        }

        public static IQueryable<T> Query<T>()
        {
            // The cast needs the adapter to return an IQueryable of T for typeof(T).
            return (IQueryable<T>)Query(typeof(T));
        }

        /// <summary>
        /// A query the adapter may answer from its cache.
        /// </summary>
        public static IQueryable<T> CachedQuery<T>()
        {
            return (IQueryable<T>)AdapterFactory.GetAdapter(false).Query(typeof(T), true);
        }

        /// <summary>
        /// The stored entity with the identifier, whatever its type; throws ObjectNotFoundException
        /// when there is none.
        /// </summary>
        public static IEntity Load(Guid id)
        {
            // Asking for IEntity lets the adapter match a stored entity of any entity type.
            return Load<IEntity>(id);
        }

        public static T Load<T>(Guid id)
        {
            var entity = AdapterFactory.GetAdapter(false).Load(typeof(T), id);
            if (entity == null)
            {
                throw new ObjectNotFoundException();
            }
            // The load hook runs on every successful load, not only the first.
            var notify = entity as ICRUDLoadOperationNotify;
            if (notify != null)
            {
                notify.NotifyLoad();
            }
            return (T)entity;
        }

        public static bool Exists(Guid id)
        {
            // An empty identifier is answered false without asking the adapter. typeof(object)
            // lets a stored object of any type count.
            return id != Guid.Empty && AdapterFactory.GetAdapter(false).Load(typeof(object), id) != null;
        }

        /// <summary>
        /// The type the entity type is stored as: the nearest type up its chain that the model
        /// holds, or the type itself when none is.
        /// </summary>
        public static Type GetStoreType(Type type)
        {
            var storeType = AdapterFactory.GetAdapter(false).GetStoreType(type);
            // Walks up from the adapter's type until the model holds one. For example, Customer
            // not held and its base Party held gives Party. Reaching null or object gives back the
            // type passed in.
            while (storeType != null && !MappingStore.IsTypeLoaded(storeType))
            {
                storeType = storeType.BaseType;
            }
            return storeType == null || storeType == typeof(object) ? type : storeType;
        }

        #endregion

        #region Writing

        /// <summary>
        /// Inserts a new entity or updates a stored one. Eager writes at once instead of at the
        /// end of the unit of work.
        /// </summary>
        public static void Save(IEntity entity, bool eager = false, EntityStoreValidationMode validationMode = EntityStoreValidationMode.Tree)
        {
            // An entity whose ID is set but not found in the store is inserted and keeps that ID,
            // because Insert only assigns an ID when it is empty.
            if (entity.ID == Guid.Empty || !Exists(entity.ID))
            {
                Insert(entity, eager, validationMode);
            }
            else
            {
                Update(entity, eager, validationMode);
            }
        }

        public static void SaveEager(IEntity entity)
        {
            Save(entity, true);
        }

        public static void Insert(IEntity entity, bool eager = false, EntityStoreValidationMode validationMode = EntityStoreValidationMode.Tree)
        {
            // Listeners are read once per operation. A listener registered during the hooks is not
            // called until the next operation.
            var listeners = GetEventListeners(entity);
            var create = entity as ICRUDCreateOperationNotify;
            if (create != null)
            {
                create.NotifyBeforeCreate();
            }
            listeners.ForEach(i => i.OnBeforeInsert(entity));
            // Validation comes after the before-hooks, so they can fill in values that are
            // checked. On failure a ValidationErrorsException is thrown after those hooks have run
            // and before anything is saved.
            EnsureValid(entity, ValidationMode.Insert, validationMode);
            if (entity.ID == Guid.Empty)
            {
                // The ID is set before NotifyCreate and the adapter save, so the create hook, the
                // adapter and OnInsert all see the final ID.
                entity.ID = Guid.NewGuid();
            }
            if (create != null)
            {
                create.NotifyCreate();
            }
            AdapterFactory.GetAdapter(eager).Save(entity);
            listeners.ForEach(i => i.OnInsert(entity));
            // Lazy inserts wait for Flush before they are told they are committed. Eager ones are
            // told here.
            Stored(entity, eager);
        }

        private static void Update(IEntity entity, bool eager, EntityStoreValidationMode validationMode)
        {
            var listeners = GetEventListeners(entity);
            var update = entity as ICRUDUpdateOperationNotify;
            if (update != null)
            {
                update.NotifyBeforeUpdate();
            }
            listeners.ForEach(i => i.OnBeforeUpdate(entity));
            EnsureValid(entity, ValidationMode.Update, validationMode);
            // One adapter both supplies the stored values and saves, so the changes are measured
            // against the store being written.
            var adapter = AdapterFactory.GetAdapter(eager);
            // Changes are taken after the before-hooks and validation and before the save. They
            // therefore include what the hooks changed and compare against the values from before
            // this save.
            var context = GetChanges(entity, adapter);
            if (update != null)
            {
                update.NotifyUpdate(context);
            }
            adapter.Save(entity);
            listeners.ForEach(i => i.OnUpdate(entity, context));
            Stored(entity, eager);
        }

        /// <summary>
        /// Returns the number of entities deleted.
        /// </summary>
        public static int Delete(IEntity entity, bool eager = false, EntityStoreValidationMode validationMode = EntityStoreValidationMode.Tree)
        {
            var listeners = GetEventListeners(entity);
            // Delete validates before any hook, unlike Insert and Update. An invalid entity
            // therefore runs no delete hook or listener.
            EnsureValid(entity, ValidationMode.Delete, validationMode);
            var delete = entity as ICRUDDeleteOperationNotify;
            if (delete != null)
            {
                delete.NotifyBeforeDelete();
            }
            listeners.ForEach(i => i.OnBeforeDelete(entity));
            if (delete != null)
            {
                delete.NotifyDelete();
            }
            // A delete is not passed to Stored, so no committed notice follows it, whether eager
            // or lazy.
            var result = AdapterFactory.GetAdapter(eager).Delete(entity);
            listeners.ForEach(i => i.OnDelete(entity));
            return result;
        }

        public static void Archive(IArchivableEntity entity)
        {
            // Nothing is validated or saved here. Whatever Archive does is up to the entity.
            entity.Archive();
        }

        public static void UnArchive(IUnArchivableEntity entity)
        {
            entity.UnArchive();
        }

        private static void Stored(IEntity entity, bool eager)
        {
            // An eager write has already reached the store, so the committed notice goes out at
            // once.
            if (eager)
            {
                NotifyCommitted(entity);
            }
            else if (!Current.Saved.Contains(entity))
            {
                Current.Saved.Add(entity);
            }
        }

        private static void NotifyCommitted(IEntity entity)
        {
            var notify = entity as ICRUDOperationsNotify;
            if (notify != null)
            {
                notify.NotifyCommitted();
            }
            // The entity's own hook runs before the listeners. Listeners are looked up again here,
            // so those registered now are the ones told.
            GetEventListeners(entity).ForEach(i => i.OnCommitted(entity));
        }

        private static List<IEntityEventListener> GetEventListeners(IEntity entity)
        {
            // Listeners are looked up by the runtime type, and the list is a snapshot.
            return Application.Current.Mapping.Model.GetEventListeners(entity.GetType()).ToList();
        }

        /// <summary>
        /// The persistent values of the entity that differ from its stored values.
        /// </summary>
        private static UpdateChangeContext GetChanges(IEntity entity, IAdapter adapter)
        {
            var context = new UpdateChangeContext { Changes = new List<UpdateChangeContext.Operation>() };
            IDictionary<string, object> stored;
            // Within one unit of work, the values remembered at the last update win over the
            // adapter's. Without them a second update would report the first update's changes
            // again.
            if (!Current.Values.TryGetValue(entity, out stored))
            {
                stored = adapter.GetStoredValues(entity);
            }
            // No stored values, for example for an entity the adapter does not hold, gives an
            // empty list of changes.
            if (stored == null)
            {
                return context;
            }
            var mapping = entity.GetType().GetMapping();
            var saved = new Dictionary<string, object>();
            // Only persistent items that the stored values name are compared. For example, stored
            // {Name: "A", Tags: [1, 2]} against an entity with Name "B" and Tags [1, 2] gives one
            // change, Name from A to B.
            foreach (var item in mapping.AllItems().Where(i => i.IsPersistent && stored.ContainsKey(i.Name)))
            {
                var oldValue = stored[item.Name];
                var newValue = item.GetValue(entity);
                // A copy is remembered so that later in-place edits to a collection do not change
                // the value the next comparison uses.
                saved[item.Name] = Copy(newValue);
                if (!AreEqual(oldValue, newValue))
                {
                    context.Changes.Add(new UpdateChangeContext.Operation
                    {
                        PropertyName = item.Name,
                        OldValue = oldValue,
                        NewValue = newValue,
                        Mapping = item,
                        Mappings = new List<NavigatableItem> { item }
                    });
                }
            }
            // The entry is replaced even when nothing changed. It holds only the items compared
            // above.
            Current.Values[entity] = saved;
            return context;
        }

        private static object Copy(object value)
        {
            // A collection other than a string is snapshotted as a List of object. Any other value
            // is kept as it is.
            return value is IEnumerable && !(value is string) ? ((IEnumerable)value).Cast<object>().ToList() : value;
        }

        private static bool AreEqual(object x, object y)
        {
            // Two collections are equal when they hold equal elements in the same order, so [1, 2]
            // and [2, 1] differ. Everything else, strings included, uses object.Equals, which
            // treats two nulls as equal.
            if (x is IEnumerable && !(x is string) && y is IEnumerable && !(y is string))
            {
                return ((IEnumerable)x).Cast<object>().SequenceEqual(((IEnumerable)y).Cast<object>());
            }
            return object.Equals(x, y);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Tree validates the entity with its components, Instance the entity alone, None nothing.
        /// The entity's own checks for the action are added to the mapping's checks.
        /// </summary>
        public static ValidationContext Validate(object instance, ValidationMode mode, EntityStoreValidationMode validationMode)
        {
            var context = new ValidationContext();
            // A null instance or None returns the context without running any check.
            if (instance == null || validationMode == EntityStoreValidationMode.None)
            {
                return context;
            }
            // Delete skips the mapping's checks. Tree passes true so that components are checked
            // as well.
            if (mode != ValidationMode.Delete)
            {
                ValueRetriever.Validate(instance, context, validationMode == EntityStoreValidationMode.Tree);
            }
            var validatable = instance as IValidatable;
            if (validatable != null)
            {
                // The entity's own checks run in every mode, Delete included, and even when
                // validationMode is Instance.
                validatable.Validate(mode, context);
            }
            return context;
        }

        public static bool IsValid(IEntity entity, EntityStoreValidationMode validationMode)
        {
            // The mode is chosen as Save chooses between insert and update, but nothing is thrown.
            var mode = entity.ID == Guid.Empty || !Exists(entity.ID) ? ValidationMode.Insert : ValidationMode.Update;
            return Validate(entity, mode, validationMode).IsValid;
        }

        private static void EnsureValid(IEntity entity, ValidationMode mode, EntityStoreValidationMode validationMode)
        {
            var context = Validate(entity, mode, validationMode);
            if (!context.IsValid)
            {
                throw new ValidationErrorsException(entity, mode, context);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs the event processors registered under the name for the entity's type, then saves
        /// the entity.
        /// </summary>
        public static void RaiseEvent(IEntity owner, string name)
        {
            // The processors are a snapshot that each run on the owner in order. The owner is
            // saved lazily with Tree validation only when at least one ran, so the save may throw
            // after the processors have changed it.
            var processors = Application.Current.Mapping.Model.GetEventProcessors(owner.GetType(), name).ToList();
            foreach (var processor in processors)
            {
                processor.Apply(owner);
            }
            if (processors.Count > 0)
            {
                Save(owner);
            }
        }

        public static void RaiseEvent(Guid owner, string name)
        {
            // An unknown or empty identifier is ignored. A known one is fetched twice, once to
            // check and once to load.
            if (Exists(owner))
            {
                RaiseEvent(Load(owner), name);
            }
        }

        public static void ClearEvent(Guid owner, string name)
        {
            // The events are listed before any is deleted. Each is deleted eagerly without
            // validation, so the listeners run and the store is written at once.
            foreach (var entityEvent in Query<EntityEvent>().Where(i => i.OwnerID == owner && i.Name == name).ToList())
            {
                Delete(entityEvent, true, EntityStoreValidationMode.None);
            }
        }

        public static void ClearEvents(Guid owner)
        {
            foreach (var entityEvent in Query<EntityEvent>().Where(i => i.OwnerID == owner).ToList())
            {
                Delete(entityEvent, true, EntityStoreValidationMode.None);
            }
        }

        #endregion

        #region Helpers

        public static T CloneAs<T>(object instance)
        {
            return (T)ValueRetriever.CloneAs(instance, typeof(T));
        }

        /// <summary>
        /// A hash of the mapped values, so two objects with equal values hash alike.
        /// </summary>
        public static int GenerateHashCode(object instance)
        {
            // System.HashCode is seeded afresh for each process, so the result suits in-memory
            // comparison only and must not be stored. Each element of a collection is mixed in
            // rather than the collection itself. All mapped items count, not only persistent ones.
            var hash = new HashCode();
            foreach (var item in instance.GetType().GetMapping().AllItems())
            {
                var value = item.GetValue(instance);
                if (value is IEnumerable && !(value is string))
                {
                    foreach (var element in (IEnumerable)value)
                    {
                        hash.Add(element);
                    }
                }
                else
                {
                    hash.Add(value);
                }
            }
            return hash.ToHashCode();
        }

        /// <summary>
        /// An MD5 checksum, as hex, of the entity's own persistent property values by name;
        /// related objects are not part of it.
        /// </summary>
        public static string GenerateChecksum(IEntity entity)
        {
            var text = new StringBuilder();
            // Sorting by ordinal name makes the text independent of mapping order, for example
            // "Age=…;Name=…;". A related entity contributes only its ID.
            foreach (var item in entity.GetType().GetMapping().Properties.Where(i => i.IsPersistent).OrderBy(i => i.Name, StringComparer.Ordinal))
            {
                var value = item.GetValue(entity);
                var related = value as IEntity;
                text.Append(item.Name).Append('=').Append(related != null ? related.ID.ToString() : ValueConverter.ToSerializationValue(value)).Append(';');
            }
            using (var md5 = MD5.Create())
            {
                // Convert.ToHexString gives the 16 MD5 bytes as 32 uppercase hex characters.
                return Convert.ToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())));
            }
        }

        #endregion
    }
}
