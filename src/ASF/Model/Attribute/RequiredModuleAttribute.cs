/*
 * Repeatable assembly attribute recording a module type; it defines no Apply.
 */
using System;
using CALRIBEX.ASF.Mapping;
using System.Reflection;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true)]
	public class RequiredModuleAttribute : MappingBaseAttribute {
		public Type Type { get; private set; }
		public RequiredModuleAttribute(Type type) {
			Type = type;
		}

	}
}
