/*
 * Describes a module entry whose display names come from resource keys. A sub-module name, when
 * present, takes priority over the module name.
 */
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    public class ModuleItem
    {
        public string ModuleNameResourceKey { get; set; }
        /// <summary>
        /// True whenever a module resource key is set, whatever the sub-module key holds.
        /// </summary>
        public bool IsModule
        {
            get
            {
                return !string.IsNullOrEmpty(ModuleNameResourceKey);
            }
        }
        public bool IsSetting { get; set; }
        public string ModuleName
        {
            get
            {
                return ResourceManager.Title.GetResource(ModuleNameResourceKey);
            }
        }

        public string SubModuleNameResourceKey { get; set; }
        public string SubModuleName
        {
            get
            {
                return ResourceManager.Title.GetResource(SubModuleNameResourceKey);
            }
        }

        /// <summary>
        /// Checks the localized sub-module name, not its key. A sub-module key whose lookup yields
        /// an empty string falls back to the module name.
        /// </summary>
        public string Label
        {
            get
            {
                if (!string.IsNullOrEmpty(SubModuleName))
                {
                    return SubModuleName;
                }
                else
                {
                    return ModuleName;
                }
            }
        }
    }
}
