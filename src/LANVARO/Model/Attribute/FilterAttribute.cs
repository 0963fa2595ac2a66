using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.DataFilter;
using System;

namespace CALRIBEX.LANVARO.Model.Attribute {
	/// <summary>
	/// Specifies a filter for properties, parameters and relations.
	/// </summary>
	public class FilterAttribute : ChainedMappingAttribute {
		private Type _filterType;

		/// <summary>
		/// Creates a new FilterAttribute instance.
		/// </summary>
		/// <param name="t">Type of the filter to apply.</param>
		public FilterAttribute(Type t) {
			_filterType = t;
		}

		/// <summary>
		/// Applies a mapping for a relation instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public override void Apply(Relation instance) {
			// A new filter is made for each mapped item. The type needs a parameterless
			// constructor and must implement IDataFilter, or the cast throws.
			instance.Filter = (IDataFilter)Activator.CreateInstance(_filterType);
		}

		/// <summary>
		/// Applies a mapping for a property instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public override void Apply(Mapping.Property instance) {
			instance.Filter = (IDataFilter)Activator.CreateInstance(_filterType);
		}

		/// <summary>
		/// Applies the filter for a parameter instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public override void Apply(Mapping.ParameterMapping instance) {
			instance.Filter = (IDataFilter)Activator.CreateInstance(_filterType);
		}
	}
    

}
