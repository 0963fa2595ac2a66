/*
 * Attribute carrying a context type string and copying it into ContextType on a class, value item
 * or parameter mapping.
 */
using System;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	///<summary>
	/// Base class for Editor Context
	///</summary>
	[AttributeUsage(AttributeTargets.Class|
		AttributeTargets.Property|
		AttributeTargets.Parameter)]
	public class PropertyContextAttribute : ChainedMappingAttribute
	{
		
		/// <summary>
		/// May be null, the value of PropertyContext.DEFAULT; Apply copies null through as well.
		/// </summary>
		public String Type{get; private set;}

		public PropertyContextAttribute(String type){
			Type = type;
		}

		public override void Apply(Class instance)
		{
			instance.ContextType = this.Type;
		}

		public override void Apply(ValueItem instance)
		{
			instance.ContextType = this.Type;
		}

		public override void Apply(ParameterMapping instance)
		{
			instance.ContextType = this.Type;
		}
	}
}
