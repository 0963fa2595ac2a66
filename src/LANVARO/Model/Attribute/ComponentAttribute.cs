using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {
    
	/// <summary>
	/// Describes what module should be used for describing a component.
	/// </summary>
    public class ComponentAttribute : ChainedMappingAttribute {
                
        /// <summary>
        /// Applies the mapping for a class.
        /// </summary>
        /// <param name="instance">Instance to apply mapping to.</param>
        public override void Apply(Class instance) {
            // The base does nothing, so this attribute only marks the class.
            base.Apply(instance);
        }

	}
}
