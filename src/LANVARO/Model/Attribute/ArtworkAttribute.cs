using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

    /// <summary>
    /// Describe artwork for a type or method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class|AttributeTargets.Method|AttributeTargets.Property)]
    public class ArtworkAttribute : ChainedMappingAttribute {

		/// <summary>
		/// Creates a new ArtworkAttribute.
		/// </summary>
		/// <param name="name">Name of the embedded artwork.</param>
		public ArtworkAttribute(String name) {
			Name = name;
		}

        /// <summary>
        /// Creates a new ArtworkAttribute.
        /// </summary>
        /// <param name="library">Name of the library where the artwork is located.</param>
        /// <param name="name">Name of the embedded artwork.</param>
        public ArtworkAttribute(String library, String name) {
			// "lib" with "icon" gives "lib:icon". A null library gives ":icon".
			Name = String.Format("{0}:{1}", library, name);
		}

		/// <summary>
		/// Gets the name of the artwork of this artwork attribute represents. The name is only the 
		/// name of the embedded resource without any extension.
		/// </summary>
		public String Name {
			get;
			private set;
		}

        /// <summary>
        /// Applies the mapping for a class.
        /// </summary>
        /// <param name="instance">Instance to apply mapping to.</param>
        public override void Apply(Class instance) {
            instance.Artwork = Name;
		}

        /// <summary>
        /// Applies the mapping for a value item.
        /// </summary>
        /// <param name="instance">Instance to apply mapping to.</param>
        public override void Apply(ValueItem instance) {
            instance.Artwork = Name;
		}
		
		public override void Apply(MethodMapping instance) {
            instance.Artwork = Name;
		}
	}
    
}
