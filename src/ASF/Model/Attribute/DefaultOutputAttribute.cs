/*
 * Marks a mapped property as the default output by setting its IsDefaultOutput flag to true.
 */
using System;
using CALRIBEX.ASF.Mapping;
namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultOutputAttribute : ChainedMappingAttribute
    {
        public override void Apply(global::CALRIBEX.ASF.Mapping.Property instance)
        {
            instance.IsDefaultOutput = true;
        }
    }
}
