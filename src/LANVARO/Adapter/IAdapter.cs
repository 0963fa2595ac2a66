using System;
using System.Linq;

namespace CALRIBEX.LANVARO.Adapter
{
    /// <summary>
    /// A storage adapter: one unit of work against the store that the connection string names.
    /// Changes are written on Flush and dropped on Rollback; an eager adapter writes each change
    /// at once.
    /// </summary>
    public interface IAdapter : IDisposable
    {
        bool IsEager { get; set; }

        /// <summary>
        /// Inserts or updates the entity or poco.
        /// </summary>
        object Save(object instance);

        /// <summary>
        /// Returns the number of objects deleted.
        /// </summary>
        int Delete(object instance);

        /// <summary>
        /// The stored object of the type (or a subtype) with the identifier; null when there is
        /// none.
        /// </summary>
        object Load(Type type, object identifier);

        /// <summary>
        /// The stored objects of the type and its subtypes, as an IQueryable of the type.
        /// </summary>
        IQueryable Query(Type type, bool cacheable);

        /// <summary>
        /// The type the store keeps instances of the given type under.
        /// </summary>
        Type GetStoreType(Type type);

        /// <summary>
        /// The values of the object's properties by name as they were last stored; null for an
        /// object that is not stored.
        /// </summary>
        System.Collections.Generic.IDictionary<string, object> GetStoredValues(object instance);

        void Flush();

        void Rollback();
    }

    /// <summary>
    /// An adapter that can set up its store.
    /// </summary>
    public interface IImplementableAdapter
    {
        void Implement(string connectionString);

        void Update();

        bool IsStoreValid();
    }

    public enum SqlExceptionTypes
    {
        Unknown,
        ForeignKeyContraint
    }
}
