/*
 * Marks a value item or parameter mapping as required; every other target falls through to
 * MappingAttribute's empty overloads.
 */
using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Property|
			AttributeTargets.Parameter)]
	public class RequiredAttribute : ChainedMappingAttribute
	{
		public override void Apply(ValueItem instance)
		{
			instance.IsRequired = true;
		}
		public override void Apply(ParameterMapping  instance)
		{
			instance.IsRequired = true;
		}
	}
}
