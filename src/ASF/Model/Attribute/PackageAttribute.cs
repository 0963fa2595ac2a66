/*
 * Repeatable assembly attribute whose Apply registers the stored type as a package with the
 * application mapping, ignoring the assembly argument.
 */
using System;
using System.Reflection;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class PackageAttribute : ApplicationMappingAttribute {
		private Type _type;
		public PackageAttribute(Type type)
		{
			_type = type;
		}

		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.Application.RegisterPackage(_type);
		}
	}
}
