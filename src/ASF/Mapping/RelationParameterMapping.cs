/*
 * A parameter mapping for a relation. It reuses the related-item setup and then tags the mapping
 * type as Relation.
 */
namespace CALRIBEX.ASF.Mapping
{
    using System.Reflection;

    public class RelationParameterMapping : RelatedItemParameterMapping
    {
        internal RelationParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);

            // This is assigned after base.Configure, so it replaces any type the inherited setup
            // assigned.
            this.MappingType = global::CALRIBEX.ASF.Mapping.MappingType.Relation;
        }
    }
}
