/*
 * Describes a module or sub-module entry by resource keys. Display names are resolved through the
 * current application's title translations when an application exists. Otherwise the raw keys are
 * returned unchanged.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class ModuleItem
    {
        public string ModuleNameResourceKey { get; set; }
        /// <summary>
        /// An entry counts as a module only when its key is neither null nor empty.
        /// </summary>
        public bool IsModule { get { return !string.IsNullOrEmpty(ModuleNameResourceKey); } }
        public bool IsSettings { get; set; }

        public string ModuleName
        {
            get
            {
                if (Application.Current == null)
                {
                    return ModuleNameResourceKey;
                }
                return Application.Current.Mapping.Model.GetTitleTranslation(ModuleNameResourceKey);
            }
        }

        public string SubModuleNameResourceKey { get; set; }

        public string SubModuleName
        {
            get
            {
                if (Application.Current == null)
                {
                    return SubModuleNameResourceKey;
                }
                return Application.Current.Mapping.Model.GetTitleTranslation(SubModuleNameResourceKey);
            }
        }

        /// <summary>
        /// The sub-module name wins when non-empty. For example, sub key "Invoices" under module
        /// key "Sales" labels the entry with the "Invoices" translation, while an empty sub key
        /// falls back to the module's name.
        /// </summary>
        public string Label
        {
            get
            {

                if (!string.IsNullOrEmpty(SubModuleName))
                {
                    return SubModuleName;
                }

                return ModuleName;
            }
        }
    }
}
