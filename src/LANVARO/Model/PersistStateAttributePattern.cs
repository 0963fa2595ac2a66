/*
 * Picks out, from a class mapping, only the value items marked persistent;
 * PersistentPattern.AttributePattern hands out a shared instance.
 */
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model
{
    public class PersistStateAttributePattern : PersistentPattern
    {
        #region IPersistentPattern Members

        public override IEnumerable<ValueItem> GetItems(Class mapping)
        {
            // The Where filter is deferred, so items are checked only when the caller enumerates
            // the result.
            return mapping.AllItems().Where(i => i.IsPersistent);
        }

        #endregion
    }
}
