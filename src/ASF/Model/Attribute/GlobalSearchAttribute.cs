/*
 * A chained mapping attribute whose Apply turns on GlobalSearch for the mapped Class.
 */
using CALRIBEX.ASF.Mapping;
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public class GlobalSearchAttribute
         : ChainedMappingAttribute
    {
        public override void Apply(Class instance)
        {
            instance.GlobalSearch = true;
        }
    }
}
