using System;
using System.Reflection;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	/// <summary>
	/// Assembly attribute whose Apply registers its type as a sorter on the model mapping;
	/// AllowMultiple is false, so an assembly carries at most one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=false)]
	public class ModelSorterAttribute : ApplicationMappingAttribute {
		public ModelSorterAttribute(Type type) { 
			Type = type;
		}
		public Type Type { get; private set; }
		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.Model.RegisterSorter(Type);
		}

	}
}
