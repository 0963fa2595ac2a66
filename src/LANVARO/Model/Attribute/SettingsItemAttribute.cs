/*
 * Class attribute that marks a mapped class as a settings item of a module, setting its module
 * name resource key.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Resources;
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SettingsItemAttribute : InstanceMappingAttribute
    {
        public SettingsItemAttribute(string moduleName, string subModuleName)
        {
            ModuleName = moduleName;
            SubModuleName = subModuleName;
        }

        public string ModuleName { get; private set; }
        public string SubModuleName { get; private set; }
        public override void Apply(Class instance)
        {
            instance.ModuleItem.ModuleNameResourceKey = ModuleName;
            instance.ModuleItem.IsSettings = true;
            // A null or empty sub-module name leaves the existing SubModuleNameResourceKey
            // untouched.
            if (!string.IsNullOrEmpty(SubModuleName))
            {
                instance.ModuleItem.SubModuleNameResourceKey = SubModuleName;
            }
        }
    }
}
