/*
 * Stands in for a storage adapter by implementing IAdapter without doing any work. Write and load
 * calls return fixed values (0, Guid.Empty or null), and Flush, Lock, Refresh and Rollback do
 * nothing. The status properties always report active and configured, and IsPersistent always
 * reports false. IsEager is the only member that keeps state, and no member here reads it.
 */
using CALRIBEX.ASF.Adapter;
using CALRIBEX.ASF.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Adapter
{
    internal class DummyAdapter : IAdapter
    {
        public int Delete(IEntity entity)
        {
            return 0;
        }

        public void Dispose()
        {
        }

        public void Flush()
        {
        }

        public Type GetStoreType(Type entityType)
        {
            return entityType;
        }

        public object Initialize(object instance)
        {
            return null;
        }

        public object Insert(IEntity entity)
        {
            return Guid.Empty;
        }

        public bool IsPersistent(Type t)
        {
            return false;
        }

        public IEntity Load(Type returnType, object identifier)
        {
            return null;
        }

        public void Lock(IEntity entity)
        {
        }

        public object NativeQuery(string query, object[] parameters)
        {
            return null;
        }

        public IQueryable Query(Type t, bool cacheable)
        {
            // Reflection builds an empty List of the runtime type t, so the returned IQueryable
            // has element type t and callers can still compose typed LINQ over it; cacheable is
            // ignored.
            var list = Activator.CreateInstance(typeof(List<>).MakeGenericType(t)) as System.Collections.IList;
            return list.AsQueryable();
        }

        public void Refresh(IEntity instance)
        {
        }

        public void Rollback()
        {
        }

        public object Save(IEntity entity)
        {
            return Guid.Empty;
        }

        public bool IsActive
        {
            get
            {
                return true;
            }
        }

        public bool IsEager { get; set; }

        public bool IsConfigured
        {
            get
            {
                return true;
            }
        }
    }
}
