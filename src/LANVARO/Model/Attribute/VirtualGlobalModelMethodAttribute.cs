/*
 * Marks methods with a model-method attribute that carries an entity type, fixed when applied.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Method)]
    public class VirtualGlobalModelMethodAttribute : ModelMethodAttribute
    {
        /// <summary>
        /// Set only by the constructor; a null argument is stored unchanged.
        /// </summary>
        public Type EntityType { get; private set; }

        public VirtualGlobalModelMethodAttribute(Type type)
        {
            EntityType = type;
        }
    }
}
