/*
 * Marks a class or interface as persisted. Apply makes the mapped Class a persistent root class,
 * stored under Name.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model.Attribute;
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class PersistedPocoAttribute
        : InstanceMappingAttribute
    {
        public string Name { get; set; }

        public override void Apply(Class instance)
        {
            instance.StoreMode = PersistMode.RootClass;
            // Name is copied as it is, with no default, so it stays null when unset.
            instance.StoreName = Name;
            instance.IsPersistent = true;
        }
    }
}
