/*
 * Three access states an attribute can take: read-only, write-only or not available.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public enum Availability
    {
        ReadOnly,
        WriteOnly,
        None // Mean not available
    }

}
