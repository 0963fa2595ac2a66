/*
 * Marks a property or parameter as required by setting IsRequired on a value item or a parameter
 * mapping; the attribute carries no other data.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public class RequiredAttribute : ChainedMappingAttribute
    {
        public override void Apply(ValueItem instance)
        {
            instance.IsRequired = true;
        }

        public override void Apply(ParameterMapping instance)
        {
            instance.IsRequired = true;
        }
    }
}
