using System;
using System.Reflection;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	//Refers to an externally implemented Resource Library, i.e. for localization of 
	//files.
	public class ResourceLibraryAttribute : ApplicationMappingAttribute {
		public ResourceLibraryAttribute(String name,Type type) { 
			Name = name;
			Type = type;
		}
		public Type Type { get; private set; }
		public String Name { get; private set; }
		/// <summary>
		/// Note that the type comes first and the name second, the reverse of the constructor
		/// order.
		/// </summary>
		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.UI.RegisterResourceLibrary(Type,Name);
		}
	}
}
