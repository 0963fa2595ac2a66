/*
 * Marker attribute carrying no data; only its presence can matter.
 */
using System;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	public class ImportAttribute : MappingBaseAttribute {
		public ImportAttribute() {}
	}
}
