using System.Collections.Generic;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Abstrakte Klase für ein PersistentPattern.
    /// </summary>
    public abstract class PersistentPattern : IPersistentPattern
    {

        /// <summary>
        /// The field is created when the type is initialised, so the null check in the getter only
        /// matters if it is cleared.
        /// </summary>
        private static PersistStateAttributePattern _attributePattern = new PersistStateAttributePattern();

        /// <summary>
        /// Gibt die Items zurück die persistiert werden sollen
        /// </summary>
        /// <param name="mapping">das Class-Item</param>
        /// <returns></returns>
        public abstract IEnumerable<ValueItem> GetItems(Class mapping);

        /// <summary>
        /// Geibt das interne AttributePattern zurück.
        /// </summary>
        public static PersistStateAttributePattern AttributePattern
        {
            get
            {
                if (_attributePattern == null)
                {
                    _attributePattern = new PersistStateAttributePattern();
                }
                return _attributePattern;
            }
        }
    }
}
