using System;

namespace CALRIBEX.LANVARO.Model.Attribute {
    
	/// <summary>
	/// Describes what module should be used for a component parent reference.
	/// </summary>
    public class ComponentParentReferenceAttribute : MappingBaseAttribute {
               
        /// <summary>
        /// Creates a new ComponentParentReferenceAttribute instance.
        /// </summary>
        public ComponentParentReferenceAttribute() {
			
		}
    }
}
