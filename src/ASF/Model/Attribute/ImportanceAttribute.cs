/*
 * Attribute recording an importance level, which can also be set after construction.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	public class ImportanceAttribute : MappingBaseAttribute {
		public ImportanceLevel Importance { get; set; }
		public ImportanceAttribute(ImportanceLevel level) {
			Importance = level;
		}
	}
}
