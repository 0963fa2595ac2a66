/*
 * Chained mapping attribute that gives a parameter mapping a fresh filter instance.
 */
using System;
using CALRIBEX.ASF.Model.DataFilter;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute
{
	public class FilterAttribute : ChainedMappingAttribute
	{
		private Type _filterType;

		public FilterAttribute(Type t)
		{
			_filterType = t;
		}
		public override void Apply(ParameterMapping instance)
		{
			// Creates a new instance on every Apply; the type needs a public parameterless
			// constructor and must implement IDataFilter, or this call throws.
			instance.Filter = (IDataFilter)Activator.CreateInstance(_filterType);
		}
	}
}
