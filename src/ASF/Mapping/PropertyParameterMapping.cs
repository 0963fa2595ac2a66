/*
 * A parameter mapping for property parameters. It sets the mapping type to Property and then runs
 * the shared parameter configuration.
 */
namespace CALRIBEX.ASF.Mapping
{
    using System.Reflection;

    public class PropertyParameterMapping : ParameterMapping
    {
        protected PropertyParameterMapping()
        {

        }

        internal PropertyParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            // This is set before base.Configure, so a subclass that assigns MappingType after its
            // own base call replaces this value.
            this.MappingType = global::CALRIBEX.ASF.Mapping.MappingType.Property;
            base.Configure(parameter);
        }
    }
}
