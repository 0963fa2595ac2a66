using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {
	
	/// <summary>
	/// MappingAttribute contains a set of attributes that can be used for describing the state of an instance, method
	/// or parameter. Methods that can be used for this are defined here.
	/// </summary>
	public abstract class MappingBaseAttribute : System.Attribute {
		
	}

    /// <summary>
    /// Defines an attribute that defines configuration directly for an item.
    /// </summary>
    public abstract class MappingAttribute : MappingBaseAttribute {
        /// <summary>
		/// Applies the mapping for a class.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public virtual void Apply(Class instance) {
        }

		/// <summary>
		/// Applies the mapping for a value item.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public virtual void Apply(ValueItem instance) {

        }

		/// <summary>
		/// Applies the mapping for a property instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public virtual void Apply(Property instance) {
        }

		/// <summary>
		/// Applies a mapping for a relation instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public virtual void Apply(Relation instance) {
        }

		/// <summary>
		/// Applies the mapping for a method instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public virtual void Apply(MethodMapping instance) {

		}
        
		/// <summary>
		/// Applies the mapping for a parameter mapping instance.
		/// </summary>
		/// <param name="instance">Instance to apply mapping to.</param>
		public virtual void Apply(ParameterMapping instance) {

		}
    }

    /// <summary>
    /// Two empty subclasses that mark attributes into separate groups; neither adds behaviour.
    /// </summary>
    public abstract class InstanceMappingAttribute : MappingAttribute {

        
    }
    
    public abstract class ChainedMappingAttribute : MappingAttribute {

        
    }
}
