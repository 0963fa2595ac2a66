/*
 * Patterns that decide which value items of a class mapping count as persistent. The attribute
 * pattern keeps those items from the mapping's AllItems whose IsPersistent flag is set, and a
 * shared instance of it is exposed through PersistentPattern.AttributePattern.
 */
using CALRIBEX.ASF.Mapping;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Model
{
    public class PersistStateAttributePattern : PersistentPattern
    {
        public override IEnumerable<Mapping.ValueItem> GetItems(Mapping.Class mapping)
        {
            // The filter is lazy, so it runs again each time the result is enumerated.
            return mapping.AllItems().Where(i => i.IsPersistent);
        }
    }

    public abstract class PersistentPattern : IPersistentPattern
    {
        #region Persistent instances
        private static PersistStateAttributePattern _attributePattern = new PersistStateAttributePattern();
        public static PersistStateAttributePattern AttributePattern => _attributePattern ?? (_attributePattern = new PersistStateAttributePattern());

        #endregion

        #region IPersistentPattern implementation
        /// <summary>
		///  Gets the items of the mapping.
		/// </summary>
		public abstract IEnumerable<Mapping.ValueItem> GetItems(Mapping.Class mapping);
        #endregion


    }
}
