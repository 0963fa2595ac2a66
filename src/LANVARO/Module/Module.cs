/*
 * Base for modules: subclasses implement Apply, and Validate does nothing unless overridden.
 */
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Module
{
    public abstract class Module : IModule
    {
        public abstract void Apply(ApplicationMappingConfiguration mapping);
        public virtual void Validate(Model.Validator.ModelValidationResult result)
        {
        }
    }
}
