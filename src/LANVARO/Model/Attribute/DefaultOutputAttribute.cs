using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {
    /// <summary>
    /// Specifies the default output of a property. Used for generating tables, lists and outputting values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultOutputAttribute : ChainedMappingAttribute {
        public override void Apply(Property instance) {
            instance.IsDefaultOutput = true;
        }
    }

}
