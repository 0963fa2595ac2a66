/*
 * Class attribute placing a mapped class in a module, and optionally a sub-module.
 */
using System;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Class)]
	public class ModuleItemAttribute : InstanceMappingAttribute {
		public ModuleItemAttribute(String moduleName) {
			ModuleName = moduleName;
		}
		public ModuleItemAttribute(String moduleName, String subModuleName){
			ModuleName = moduleName;
			SubModuleName = subModuleName;
		}
		public Boolean IsSetting { get; set; }
		public String ModuleName { get; private set; }
		public String SubModuleName { get; private set; }
		/// <summary>
		/// ModuleName and IsSetting are always overwritten, while a null or empty SubModuleName
		/// leaves the existing sub-module key untouched.
		/// </summary>
		public override void Apply(Class instance)
		{
			instance.ModuleItem.IsSetting = IsSetting;
			instance.ModuleItem.ModuleNameResourceKey = ModuleName;
			if (!String.IsNullOrEmpty(SubModuleName))
			{
				instance.ModuleItem.SubModuleNameResourceKey = SubModuleName;
			}
		}
	}
}
