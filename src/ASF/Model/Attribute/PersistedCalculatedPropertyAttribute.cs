/*
 * Apply copies the formula string onto the mapped property's Formula and does not call the base
 * Apply.
 */
using CALRIBEX.ASF.Mapping;
using System;
namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(System.AttributeTargets.Property)]
    public class PersistedCalculatedPropertyAttribute : PersistedStateAttribute
    {
        public string Formula { get; private set; }

        public PersistedCalculatedPropertyAttribute(string formula)
        {
            Formula = formula;
        }

        public override void Apply(Property instance)
        {
            instance.Formula = Formula;
        }
    }
}
