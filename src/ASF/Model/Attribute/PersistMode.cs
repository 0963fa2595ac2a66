/*
 * Three persistence modes; None is value 0 and so the default.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public enum PersistMode
    {
        None,
        JoinedSubClass,
        RootClass
    }
}
