// Stand-in for the product's storage adapter, a separate assembly that is not here. It keeps the
// entities and pocos in memory, in one store per connection string shared by the whole process.
// A unit of work writes its saves and deletes on Flush and drops them on Rollback, which also puts
// the stored values back into the objects it handed out or saved. An eager adapter writes at once.
// An inverse collection is no stored value: each object handed out gets in it the stored objects
// whose related property points at it, as a database's foreign key gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Adapter;
using CALRIBEX.LANVARO.Mapping;

namespace InMemoryStorage
{
    public class InMemoryAdapter : IAdapter, IImplementableAdapter
    {
        private class Store
        {
            public readonly Dictionary<Guid, object> Objects = new Dictionary<Guid, object>();
            public readonly Dictionary<object, IDictionary<string, object>> Values = new Dictionary<object, IDictionary<string, object>>(ReferenceEqualityComparer.Instance);
        }

        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();

        private readonly Dictionary<Guid, object> _saved = new Dictionary<Guid, object>();
        private readonly HashSet<Guid> _deleted = new HashSet<Guid>();
        private readonly HashSet<object> _handedOut = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public bool IsEager { get; set; }

        private static string ConnectionString
        {
            get { return Application.Current.Variables.ConnectionString ?? string.Empty; }
        }

        private static Store GetStore()
        {
            Store store;
            if (!Stores.TryGetValue(ConnectionString, out store))
            {
                throw new AdapterException("The store is not set up.");
            }
            return store;
        }

        private static PropertyInfo GetIdProperty(object instance)
        {
            return instance.GetType().GetProperty("ID", BindingFlags.Public | BindingFlags.Instance);
        }

        public object Save(object instance)
        {
            var idProperty = GetIdProperty(instance);
            var id = (Guid)idProperty.GetValue(instance);
            if (id == Guid.Empty)
            {
                id = Guid.NewGuid();
                idProperty.SetValue(instance, id);
            }
            lock (Stores)
            {
                var store = GetStore();
                if (IsEager)
                {
                    store.Objects[id] = instance;
                    store.Values[instance] = GetValues(instance);
                }
                else
                {
                    _saved[id] = instance;
                    _deleted.Remove(id);
                }
            }
            return id;
        }

        public int Delete(object instance)
        {
            var id = (Guid)GetIdProperty(instance).GetValue(instance);
            lock (Stores)
            {
                var store = GetStore();
                var exists = store.Objects.ContainsKey(id) || _saved.ContainsKey(id);
                if (IsEager)
                {
                    store.Objects.Remove(id);
                    store.Values.Remove(instance);
                }
                else
                {
                    _saved.Remove(id);
                    _deleted.Add(id);
                }
                return exists ? 1 : 0;
            }
        }

        public object Load(Type type, object identifier)
        {
            var id = identifier is Guid ? (Guid)identifier : Guid.Parse(identifier.ToString());
            lock (Stores)
            {
                var result = GetObjects().FirstOrDefault(i => type.IsInstanceOfType(i) && (Guid)GetIdProperty(i).GetValue(i) == id);
                return result == null ? null : HandOut(result);
            }
        }

        public IQueryable Query(Type type, bool cacheable)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            lock (Stores)
            {
                foreach (var item in GetObjects().Where(type.IsInstanceOfType))
                {
                    list.Add(HandOut(item));
                }
            }
            return (IQueryable)typeof(NullSafeQuery<>).MakeGenericType(type).GetMethod("Create").Invoke(null, new object[] { list });
        }

        private object HandOut(object instance)
        {
            _handedOut.Add(instance);
            foreach (var collection in GetInverseCollections(instance.GetType()))
            {
                collection.ClearValues(instance);
                var list = (IList)collection.GetValue(instance, true);
                foreach (var item in GetObjects().Where(i => collection.ContentType.IsInstanceOfType(i) && PointsAt(collection.RelatedProperty.GetValue(i), instance)))
                {
                    list.Add(item);
                }
            }
            return instance;
        }

        private static IEnumerable<RelatedInverseLinkedList> GetInverseCollections(Type type)
        {
            return type.GetMapping().Relations.OfType<RelatedInverseLinkedList>();
        }

        private static bool PointsAt(object value, object instance)
        {
            return ReferenceEquals(value, instance) || (value is IEnumerable && ((IEnumerable)value).Cast<object>().Contains(instance));
        }

        /// <summary>
        /// The stored objects as this unit of work sees them: its own saves and deletes applied.
        /// </summary>
        private IEnumerable<object> GetObjects()
        {
            var store = GetStore();
            return store.Objects.Where(i => !_deleted.Contains(i.Key) && !_saved.ContainsKey(i.Key)).Select(i => i.Value).Concat(_saved.Values).ToList();
        }

        public Type GetStoreType(Type type)
        {
            return type;
        }

        public IDictionary<string, object> GetStoredValues(object instance)
        {
            lock (Stores)
            {
                IDictionary<string, object> values;
                return GetStore().Values.TryGetValue(instance, out values) ? new Dictionary<string, object>(values) : null;
            }
        }

        public void Flush()
        {
            lock (Stores)
            {
                var store = GetStore();
                foreach (var item in _saved)
                {
                    store.Objects[item.Key] = item.Value;
                    store.Values[item.Value] = GetValues(item.Value);
                }
                foreach (var id in _deleted)
                {
                    object instance;
                    if (store.Objects.TryGetValue(id, out instance))
                    {
                        store.Objects.Remove(id);
                        store.Values.Remove(instance);
                    }
                }
                Clear();
            }
        }

        public void Rollback()
        {
            lock (Stores)
            {
                Restore(_handedOut.Concat(_saved.Values));
                Clear();
            }
        }

        /// <summary>
        /// Puts the stored values back into the objects that are stored.
        /// </summary>
        private static void Restore(IEnumerable<object> instances)
        {
            var store = GetStore();
            foreach (var instance in instances.ToList())
            {
                IDictionary<string, object> values;
                if (store.Values.TryGetValue(instance, out values))
                {
                    SetValues(instance, values);
                }
            }
        }

        private void Clear()
        {
            _saved.Clear();
            _deleted.Clear();
            _handedOut.Clear();
        }

        public void Dispose()
        {
            Clear();
        }

        public void Implement(string connectionString)
        {
            lock (Stores)
            {
                if (!Stores.ContainsKey(connectionString))
                {
                    Stores.Add(connectionString, new Store());
                }
            }
        }

        public void Update()
        {
            Implement(ConnectionString);
        }

        public bool IsStoreValid()
        {
            lock (Stores)
            {
                return Stores.ContainsKey(ConnectionString);
            }
        }

        private static IEnumerable<PropertyInfo> GetStateProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(i => i.GetIndexParameters().Length == 0 && i.GetGetMethod(true) != null && i.GetSetMethod(true) != null);
        }

        /// <summary>
        /// The values of the object's properties; collections are copied, so later changes to
        /// them do not reach the stored values.
        /// </summary>
        private static IDictionary<string, object> GetValues(object instance)
        {
            var values = new Dictionary<string, object>();
            var inverse = GetInverseCollections(instance.GetType()).Select(i => i.Name).ToList();
            foreach (var property in GetStateProperties(instance.GetType()).Where(i => !inverse.Contains(i.Name)))
            {
                values[property.Name] = Copy(property.GetValue(instance));
            }
            return values;
        }

        private static void SetValues(object instance, IDictionary<string, object> values)
        {
            foreach (var property in GetStateProperties(instance.GetType()).Where(i => values.ContainsKey(i.Name)))
            {
                property.SetValue(instance, Copy(values[property.Name]));
            }
        }

        private static object Copy(object value)
        {
            if (value is IEnumerable && !(value is string) && !(value is Array))
            {
                var enumerableType = value.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                if (enumerableType != null && value.GetType().GetConstructor(new[] { enumerableType }) != null)
                {
                    return Activator.CreateInstance(value.GetType(), value);
                }
            }
            return value;
        }
    }
}
