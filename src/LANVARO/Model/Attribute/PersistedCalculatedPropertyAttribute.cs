using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// The value of this property is stored within the repository. This means that as long as you don't explictly set a
    /// different value, the property will keep this value (during persist and load).
    /// For this attribute type, the value of the property is calculated based on a formula.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistedCalculatedPropertyAttribute : PersistedStateAttribute
    {
        public string Formula { get; private set; }

        public PersistedCalculatedPropertyAttribute(string formula) {
            Formula = formula;
        }

        public override void Apply(Property instance) {
            // The formula is copied onto the property as given; the calculated value is then
            // stored and kept on load until explicitly changed.
            instance.Formula = Formula;
        }
    }
}
