using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.Validator;

namespace CALRIBEX.LANVARO.Module
{
    /// <summary>
    /// Validate returns nothing; problems go into the passed ModelValidationResult, so one result
    /// object can collect problems from several modules.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Apply mapping.
        /// </summary>
        /// <param name="mapping">contains the mapping information for this module.</param>
        void Apply(ApplicationMappingConfiguration mapping);


        /// <summary>
        /// Validate the Module for consistenty problems.
        /// </summary>
        void Validate(ModelValidationResult result);


    }
}
