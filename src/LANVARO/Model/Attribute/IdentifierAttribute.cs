using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {
	/// <summary>
	/// Specifies that the property is the identifier of an object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class IdentifierAttribute : ChainedMappingAttribute {

        public System.String Name {
            get;
            set;
        }

        /// <summary>
        /// Applies the mapping for a property instance.
        /// </summary>
        /// <param name="instance">Instance to apply mapping to.</param>
        public override void Apply(Property instance) {
            // Identifiers are forced to be read-only, which overrides any earlier write right.
            instance.CanRead = true;
            instance.CanWrite = false;
            // A null or empty Name keeps the existing store name.
            if (!String.IsNullOrEmpty(Name))
            {
                instance.StoreName = Name;
            }
		}
	}
}
