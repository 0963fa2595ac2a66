using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute
{

	/// <summary>
	/// Defines a method to be exposed to the IML referred as export.
	/// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ModelExportAttribute : MappingBaseAttribute {
        
	}
}
