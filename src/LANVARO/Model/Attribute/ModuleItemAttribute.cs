/*
 * Mapping attribute that writes a module resource key, and optionally a submodule key, onto a
 * class's ModuleItem when applied.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleItemAttribute : InstanceMappingAttribute
    {
        public ModuleItemAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public ModuleItemAttribute(string moduleName, string subModuleName)
        {
            ModuleName = moduleName;
            SubModuleName = subModuleName;
        }

        public string ModuleName { get; private set; }
        public string SubModuleName { get; private set; }

        public override void Apply(Class instance)
        {
            instance.ModuleItem.ModuleNameResourceKey = ModuleName;
            // The module key is always overwritten, even with null. The submodule key is written
            // only when non-empty, so the one-argument constructor leaves any existing
            // SubModuleNameResourceKey as it was.
            if (!string.IsNullOrEmpty(SubModuleName))
                instance.ModuleItem.SubModuleNameResourceKey = SubModuleName;
        }
    }
}
