using System;
using CALRIBEX.ASF.Data;
using CALRIBEX.ASF.Data.Filters;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// Describes a scoping policy value.
    /// </summary>
    public abstract class PolicyMapping : Mapping
    {
        /// <summary>
        /// Protected constructor 
        /// </summary>
        protected PolicyMapping() { }

        /// <summary>
        /// Initializes the mapping with a specific type.
        /// </summary>
        internal PolicyMapping(Type typeInformation) : base(typeInformation) { }
    }
}
