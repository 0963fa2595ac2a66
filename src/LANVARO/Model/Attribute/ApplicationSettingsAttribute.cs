using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

    /// <summary>
	/// Describes what module should be used for maintaining settings maintained by end users.
	/// </summary>
    public class ApplicationSettingsAttribute : MappingBaseAttribute {
                
        /// <summary>
		/// Creates a new ApplicationSettingsAttribute instance.
		/// </summary>
        public ApplicationSettingsAttribute() {
            
        }

	}
}
