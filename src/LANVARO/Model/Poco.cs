using System;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Eine einfache, nicht PersistedPoco definierte Entity, die nur ein ID besitzt.
    /// </summary>
    public abstract class Poco : IPoco
    {
        #region IPoco Members

        /// <summary>
        /// Id of the entity
        /// </summary>
        public virtual Guid ID
        {
            // There is no default besides Guid.Empty; how new IDs are assigned is left to the
            // store.
            get;
            set;
        }

        #endregion
    }
}
