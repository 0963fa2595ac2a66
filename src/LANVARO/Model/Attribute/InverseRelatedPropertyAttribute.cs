/*
 * Related-property attribute that, after the base mapping runs, also flags the value item as the
 * inverse side.
 */
using CALRIBEX.LANVARO.Mapping;
using System;
namespace CALRIBEX.LANVARO.Model.Attribute {

    [AttributeUsage(AttributeTargets.Property)]
    public class InverseRelatedPropertyAttribute : RelatedPropertyAttribute {
        public InverseRelatedPropertyAttribute(String inversePropertyName) : base(inversePropertyName) {

        }

        public override void Apply(ValueItem instance) {
            // Base Apply runs first, so IsInverse is set on top of its settings.
            base.Apply(instance);
            instance.IsInverse = true;
        }
    }

}
