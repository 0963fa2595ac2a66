/*
 * Base property attribute that marks a value item persistent and sets its store name, which is
 * null when Name is not given. The property and collection persistence attributes derive from it.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistedStateAttribute : ChainedMappingAttribute
    {
        public string Name { get; set; }

        public PersistedStateAttribute()
        {
        }

        public override void Apply(ValueItem instance)
        {
            instance.IsPersistent = true;
            instance.StoreName = Name;
        }
    }
}
