/*
 * Property attribute that names the inverse property of a relation. Applying it stores that name
 * as the value item's RelatedPropertyName as given, with no check here.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class RelatedPropertyAttribute : ChainedMappingAttribute
    {
        public RelatedPropertyAttribute(string inversePropertyName)
        {
            InversePropertyName = inversePropertyName;
        }

        public string InversePropertyName { get; private set; }

        public override void Apply(ValueItem instance)
        {
            instance.RelatedPropertyName = InversePropertyName;
        }
    }
}
