/*
 * Lists three availability states; ReadOnly is value 0 and so the default.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public enum Availability
    {
        ReadOnly,
        WriteOnly,
        None
    }
}
