/*
 * Module contract: Apply receives the application mapping configuration, and Validate receives a
 * ModelValidationResult to work on.
 */
using CALRIBEX.ASF.Model.Validator;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Module
{
    public interface IModule
    {
        void Apply(ApplicationMappingConfiguration mapping);

        void Validate(ModelValidationResult result);
    }
}
