/*
 * Marker attribute without data; only its presence on a target matters.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	public class PollItemAttribute : MappingBaseAttribute {
		public PollItemAttribute() {
		}
	}
}
