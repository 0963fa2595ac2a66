/*
 * Attribute naming an entity Type, allowed several times on an assembly or a class; it only stores
 * the type for code that reads it.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public class KnownEntityAttribute : System.Attribute
    {
        public KnownEntityAttribute(Type t)
        {
            EntityType = t;
        }

        public Type EntityType { get; set; }
    }
}
