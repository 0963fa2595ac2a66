using System;
using CALRIBEX.LANVARO.Security.AccessPolicy;

namespace CALRIBEX.LANVARO.Security.Claim
{
    /// <summary>
    /// Implements the Claim behaviors.
    /// </summary>
    public interface IClaim
    {
        /// <summary>
        /// Gets the type of entity which is associated with this claim.
        /// </summary>
        Type EntityType { get; }
        IAccessPolicy GetPolicy();

        /// <summary>
        /// CanApply takes object, so any instance can be passed, not only one of EntityType.
        /// </summary>
        bool CanApply(object instance);
    }
}
