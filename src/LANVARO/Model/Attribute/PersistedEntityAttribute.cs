/*
 * Marks a class or interface as a persisted entity; applying it sets the store mode, query string,
 * store name and persistent flag on the class mapping.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class PersistedEntityAttribute : InstanceMappingAttribute
    {
        public PersistedEntityAttribute()
        {
            // JoinedSubClass is the persist mode unless the attribute sets another.
            PersistMode = PersistMode.JoinedSubClass;
        }

        public string QueryString { get; set; }

        public PersistMode PersistMode { get; set; }
        public string Name { get; set; }

        public override void Apply(Class instance)
        {
            instance.StoreMode = PersistMode;
            // An unset QueryString or Name writes null over whatever the mapping held.
            instance.QueryString = QueryString;
            instance.StoreName = Name;
            instance.IsPersistent = true;
        }
    }
}
