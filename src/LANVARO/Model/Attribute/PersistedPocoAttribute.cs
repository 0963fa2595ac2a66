/*
 * Persists a class or interface with an optional store name. Unlike PersistedEntityAttribute, the
 * store mode is fixed to RootClass and no query string is set.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class PersistedPocoAttribute : InstanceMappingAttribute
    {
        public string Name { get; set; }

        public override void Apply(Class instance)
        {
            instance.StoreMode = PersistMode.RootClass;
            instance.StoreName = Name;
            instance.IsPersistent = true;
        }
    }
}
