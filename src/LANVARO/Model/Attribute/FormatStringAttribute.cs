/*
 * Attribute carrying a format string that its Apply overloads copy onto a property or a relation
 * mapping.
 */
using CALRIBEX.LANVARO.Mapping;
using System;
namespace CALRIBEX.LANVARO.Model.Attribute {

	/// <summary>
	/// Specifies a format string for a property or a relation.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter|AttributeTargets.Property)]
	public class FormatStringAttribute : ChainedMappingAttribute {

		/// <summary>
		/// The string is stored as given, null included.
		/// </summary>
		public FormatStringAttribute(String formatString) {
			FormatString = formatString;
		}

		public String FormatString {
			get;
			private set;
		}

		public override void Apply(Property instance) {
			instance.FormatString = FormatString;
		}

		public override void Apply(Relation instance) {
			instance.FormatString = FormatString;
		}
	}
    

}
