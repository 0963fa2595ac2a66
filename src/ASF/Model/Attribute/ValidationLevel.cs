/*
 * Two validation levels; Error is value 0 and therefore the default.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public enum ValidationLevel
    {
        Error,
        Warning
    }
}
