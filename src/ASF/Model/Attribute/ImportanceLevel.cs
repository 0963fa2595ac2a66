/*
 * Three importance levels from Low (0) to High (2), so numeric comparison follows their order.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public enum ImportanceLevel
    {
        Low,
        Medium,
        High
    }
}
