/*
 * Marks a method parameter as an entity and exposes the class mapping of its content type, its
 * searchable flag and its full mapping path. Configure runs the base property setup before it sets
 * the entity flag.
 */
namespace CALRIBEX.ASF.Mapping
{
    using System.Reflection;

    public class EntityParameterMapping : PropertyParameterMapping, IRelatedMapping
    {
        public EntityParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);
            this.IsEntity = true;
        }

        public bool IsSearchable
        {
            get
            {
                return this.Mapping.IsSearchable;
            }
        }

        public global::CALRIBEX.ASF.Mapping.Class Mapping
        {
            get
            {
                // Mapping is null when ContentType is null. IsSearchable and MappingPath read it
                // without a check, so they need a non-null content type.
                if (this.ContentType == null)
                {
                    return null;
                }
                else
                {
                    return this.ContentType.GetMapping();
                }
            }
        }

        public string MappingPath
        {
            get
            {
                return this.Mapping.GetFullPath().ToString();
            }
        }
    }
}
