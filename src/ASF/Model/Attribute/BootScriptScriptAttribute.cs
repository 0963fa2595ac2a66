/*
 * Repeatable assembly attribute whose Apply registers the stored type as a boot script with the
 * application mapping, ignoring the assembly argument.
 */
using System;
using System.Reflection;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true)]
	public class BootScriptScriptAttribute : ApplicationMappingAttribute {
		public Type Type { get; private set; }
		public BootScriptScriptAttribute(Type t) {
			Type = t;
		}	  

		public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
		{
			mapping.Application.RegisterBootScript(this.Type);
		}
	}
}
