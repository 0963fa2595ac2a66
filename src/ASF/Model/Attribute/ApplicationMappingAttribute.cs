using CALRIBEX.ASF.Mapping;
using System.Reflection;

namespace CALRIBEX.ASF.Model.Attribute
{
    /// <summary>
    /// Base class for application-layer attributes
    /// </summary>
    public abstract class ApplicationMappingAttribute : MappingBaseAttribute
    {
        /// <summary>
        /// Called with the assembly that carries the attribute and the configuration to register
        /// into.
        /// </summary>
        public abstract void Apply(Assembly assembly, ApplicationMappingConfiguration mapping);
    }
}
