using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {
	/// <summary>
	/// Availability determines the read/write capabilities of an element.
	/// </summary>
	public class AvailabilityAttribute : ChainedMappingAttribute {
		
		private Availability _accessibility;

		/// <summary>
		/// Creates a new AvailabilityAttribute instance.
		/// </summary>
		/// <param name="accessibility">A value that represents the level of accessibility of an element.</param>
		public AvailabilityAttribute(Availability accessibility) {
			_accessibility = accessibility;
		}

		/// <summary>
		/// Applies the mapping for an element.
		/// </summary>
		/// <param name="instance"></param>
		public override void Apply(ValueItem instance) {
			// Each mode only turns rights off and never grants them, so ReadOnly leaves CanRead as
			// it was. Any other value leaves both rights unchanged.
			switch (_accessibility) {
				case Availability.ReadOnly:
					instance.CanWrite = false;
					break;
				case Availability.WriteOnly:
					instance.CanRead = false;
					break;
				case Availability.None:
					instance.CanRead = false;
					instance.CanWrite = false;
					break;
			}
		}

		/// <summary>
		/// Same rules as for a value item, applied to a class.
		/// </summary>
		public override void Apply(Mapping.Class instance) {
			switch (_accessibility) {
				case Availability.ReadOnly:
					instance.CanWrite = false;
					break;
				case Availability.WriteOnly:
					instance.CanRead = false;
					break;
				case Availability.None:
					instance.CanRead = false;
					instance.CanWrite = false;
					break;
			}
		}
	}
}
