/*
 * A parameter mapping for a related collection. It reuses the related-item setup and then tags the
 * mapping type as RelatedCollection.
 */
namespace CALRIBEX.ASF.Mapping
{
    using System.Reflection;

    public class RelatedCollectionParameterMapping : RelatedItemParameterMapping
    {
        internal RelatedCollectionParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);

            // This is assigned after base.Configure, so it replaces any type the base setup
            // assigned.
            this.MappingType = global::CALRIBEX.ASF.Mapping.MappingType.RelatedCollection;
        }
    }
}
