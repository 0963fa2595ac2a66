using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

	/// <summary>
	/// Defines a sorter for the module.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
	public class ModelSorterAttribute : ApplicationMappingAttribute {

        /// <summary>
        /// Only one sorter can be declared per assembly.
        /// </summary>
        public ModelSorterAttribute(Type type) {
            Type = type;
        }

		/// <summary>
        /// Gets a value indicating what type that should be used for sorting.
		/// </summary>
		public Type Type {
			get;
            private set;
		}

        /// <summary>
        /// The type is registered as given, without checking it.
        /// </summary>
        public override void Apply(System.Reflection.Assembly assembly, ApplicationMappingConfiguration mapping) {
            mapping.Model.RegisterSorter(Type);
        }
	}
}
