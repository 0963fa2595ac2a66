using System;

namespace CALRIBEX.LANVARO.Model.Attribute {
    
	/// <summary>
	/// Marks a type to be included in global search.
	/// </summary>
    public class GlobalSearchAttribute : ChainedMappingAttribute {
                        
        /// <summary>
        /// Applies the mapping for a class.
        /// </summary>
        /// <param name="instance">Instance to apply mapping to.</param>
        public override void Apply(Mapping.Class instance) {
            instance.GlobalSearch = true;
        }
                
	}
}
