/*
 * Property attribute whose Apply flags the value item as searchable.
 */
using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SearchableAttribute : ChainedMappingAttribute
	{
		public override void Apply(ValueItem instance)
		{
			instance.IsSearchable = true;
		}

	}
}
