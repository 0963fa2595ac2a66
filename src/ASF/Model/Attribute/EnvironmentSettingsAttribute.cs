/*
 * Marker attribute with no data; only its presence can matter.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	public class EnvironmentSettingsAttribute : MappingBaseAttribute {
		public EnvironmentSettingsAttribute() {}
	}
}
