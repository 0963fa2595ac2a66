/*
 * Marks a class as a component; its Apply only calls the inherited Apply.
 */
using CALRIBEX.ASF.Mapping;
using System;
namespace CALRIBEX.ASF.Model.Attribute
{
    public class ComponentAttribute : ChainedMappingAttribute
    {
        public override void Apply(Class instance)
        {
            base.Apply(instance);
        }
    }
}
