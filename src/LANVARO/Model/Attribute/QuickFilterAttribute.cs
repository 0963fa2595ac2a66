/*
 * Mapping attribute that sets IsQuickFilterable on the value item it is applied to; it takes no
 * settings.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public class QuickFilterAttribute : ChainedMappingAttribute
    {
        public override void Apply(ValueItem instance)
        {
            instance.IsQuickFilterable = true;
        }
    }
}
