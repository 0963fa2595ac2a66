/*
 * Mapping attribute that holds a type, which Apply registers with the model mapping as the source
 * of description translations.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Config.Attribute
{
    public class DescriptionResourceTypeAttribute : ApplicationMappingAttribute
    {
        public DescriptionResourceTypeAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }

        public override void Apply(Assembly assembly, ApplicationMappingConfiguration mapping)
        {
            mapping.Model.RegisterDescriptionTranslation(this.Type);
        }
    }
}
