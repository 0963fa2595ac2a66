/*
 * A mapping attribute that, when applied, registers the type given to its constructor with the
 * mapping model's description translation.
 */
using CALRIBEX.ASF.Model.Attribute;
using CALRIBEX.ASF.Model.Entities;
using CALRIBEX.ASF.Model.Entities.Validation;
using CALRIBEX.ASF.Model.Entities.Validation.Entity;
using CALRIBEX.ASF.Model.Entities.Validation.Property;
using CALRIBEX.ASF.Services;
using CALRIBEX.ASF.Services.DataBinding.Modeling;
using CALRIBEX.ASF.Mapping;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Config.Attribute
{
    public class DescriptionResourceTypeAttribute : ApplicationMappingAttribute
    {
        public DescriptionResourceTypeAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }

        /// <summary>
        /// The assembly argument is not used; only the stored Type is passed to
        /// RegisterDescriptionTranslation.
        /// </summary>
        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Model.RegisterDescriptionTranslation(this.Type);
        }
    }
}
