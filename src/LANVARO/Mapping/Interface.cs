/*
 * Wraps a reflected interface type as a mapping; creation requires the Type.
 */
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public class Interface: MetaMapping
    {
        private Interface()
        {
        }

        internal Interface(Type typeInfo)
            : base(typeInfo)
        {
        }
    }
}
