/*
 * A user policy that answers for every class with itself but neither allows nor denies anything,
 * and adds no filters or sub-selections.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Security.AccessPolicy.BuiltIn
{
    public class NoAccessPolicy : IUserPolicy, IAccessPolicy
    {
        public Class GetDefaultEnvironment()
        {
            return null;
        }

        public IEnumerable<IDataFilter> GetFilters()
        {
            return null;
        }

        public IAccessPolicy GetPolicy(Class pointer)
        {
            return this;
        }

        public IEnumerable<SubSelection> GetSubSelections()
        {
            return null;
        }

        public IEnumerable<SubSelection> GetSubSelections(Class pointer)
        {
            return null;
        }

        /// <summary>
        /// Returning false only withholds a grant; the access result then depends on the other
        /// policies gathered alongside this one.
        /// </summary>
        public bool IsAllowed(string name)
        {
            return false;
        }

        public bool IsAllowed(ApplicationAction action)
        {
            return false;
        }

        public bool IsAllowed(ApplicationAction action, string path)
        {
            return false;
        }

        /// <summary>
        /// Never denying means this policy cannot veto an allow from another policy; it only
        /// ensures that no grant comes from itself.
        /// </summary>
        public bool IsDenied(string name)
        {
            return false;
        }

        public bool IsDenied(ApplicationAction action)
        {
            return false;
        }

        public bool IsDenied(ApplicationAction action, string path)
        {
            return false;
        }


    }
}
