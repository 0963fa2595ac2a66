/*
 * Property attribute that sets IsSearchable on the value item it is applied to; it takes no
 * arguments and only turns the flag on.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SearchableAttribute : ChainedMappingAttribute
    {
        public override void Apply(ValueItem instance)
        {
            instance.IsSearchable = true;
        }
    }
}
