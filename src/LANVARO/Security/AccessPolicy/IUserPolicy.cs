namespace CALRIBEX.LANVARO.Security.AccessPolicy
{
    using Mapping;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// marks <see cref="IAccessPolicy"/>s which types are allowed to the user
    /// </summary>
    public interface IUserPolicy
    {

        /// <summary>
        /// Get the Access policy for a mapped Type.
        /// </summary>
        /// <param name="pointer"> Mapping for the Type to receive the policy for.</param>
        /// <returns>Returns the related <see cref="IAccessPolicy"/></returns>
        IAccessPolicy GetPolicy(Class pointer);

        IEnumerable<SubSelection> GetSubSelections(Class pointer);

        /// <summary>
        /// Denial and permission are asked through separate members; nothing here defines one
        /// answer as the inverse of the other, for API types or features.
        /// </summary>
        bool IsDeniedAPI(Type t);

        bool IsAllowedAPI(Type t);

        bool IsDeniedFeature(string name);

        bool IsAllowedFeature(string name);


    }
}
