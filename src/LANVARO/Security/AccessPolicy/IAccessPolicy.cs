using CALRIBEX.LANVARO.Model.DataFilter;
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Security.AccessPolicy
{
    /// <summary>
    /// Describes and implements the access policy behavior.
    /// </summary>
    /// <remarks>AccessPolicies are like <see cref="Enum"/> and to be understood as combinations of flags defined in <see cref="ApplicationAction"/>.</remarks>
    public interface IAccessPolicy
    {

        /// <summary>
        /// Indicates whether a custom feature is explicitly allowed or not.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool IsAllowedFeature(string name);

        /// <summary>
        /// Indicates whether a custom feature is explicitly rejected or not.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool IsDeniedFeature(string name);

        /// <summary>
        /// Indicates wether an Action is explicit allowed for the given component path
        /// </summary>
        /// <param name="action"> <see cref="ApplicationAction"/>bject to check</param>
        /// <param name="path">component path to check, separated by '.'</param>
        /// <returns></returns>
        bool IsAllowed(ApplicationAction action, string path);


        /// <summary>
        /// Indicates wether an Action is explicit denied for the given component path
        /// </summary>
        /// <param name="action"> <see cref="ApplicationAction"/>bject to check</param>
        /// <param name="path">component path to check, separated by '.'</param>
        /// <returns></returns>
        bool IsDenied(ApplicationAction action, string path);


        /// <summary>
        /// Checks whether an Action is explicitly allowed on object level in this context.
        /// </summary>
        /// <param name="action"> <see cref="ApplicationAction"/>bject to check</param>
        /// /// <returns></returns>
        bool IsAllowed(ApplicationAction action);

        /// <summary>
        /// Checks whether an Action is explicitly denied on object level in this context.
        /// </summary>
        /// <param name="action"> <see cref="ApplicationAction"/>bject to check</param>
        /// /// <returns></returns>
        bool IsDenied(ApplicationAction action);

        /// <summary>
        /// The IsAllowed and IsDenied checks take ApplicationAction flags, which combine bitwise:
        /// Read | Update is 2 | 4 = 6, and None is 0. GetFilters differs. It returns IDataFilter
        /// objects that each receive and return an IQueryable for a ContentPointer, so the policy
        /// can narrow the query itself, not only grant or refuse an action.
        /// </summary>
        IEnumerable<IDataFilter> GetFilters();

    }

}
