/*
 * Wraps an interface type as a MetaMapping built from its Type.
 */
using System;

namespace CALRIBEX.ASF.Mapping
{
    public class Interface:
        MetaMapping
    {
        private Interface()
            : base()
        {
        }

        internal Interface(Type typeInfo)
            : base(typeInfo)
        {
        }


    }
}
