/*
 * Marker for classes and interfaces; it carries no data, so only its presence counts.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Interface)]
	public class ModelContextImportAttribute : System.Attribute {
		public ModelContextImportAttribute() { }
	}
}
