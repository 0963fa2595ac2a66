/*
 * Grants nothing: each allow check returns false, and each deny check also returns false, so
 * nothing is blocked by an explicit denial, only left ungranted. GetPolicy returns this same
 * object for any class. The default environment, filters and sub-selections all come back as null.
 */
using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Security.AccessPolicy.BuiltIn
{
    public class NoAccessPolicy : IUserPolicy, IAccessPolicy
    {

        public Class GetDefaultEnvironment()
        {
            return null;
        }

        public IEnumerable<CALRIBEX.LANVARO.Model.DataFilter.IDataFilter> GetFilters()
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

        public bool IsAllowedFeature(string name)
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
        /// Deny answers stay false here too, so any refusal comes only from the allow checks
        /// returning false.
        /// </summary>
        public bool IsDeniedFeature(string name)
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

        public bool IsDeniedAPI(Type t)
        {
            return false;
        }

        public bool IsAllowedAPI(Type t)
        {
            return false;
        }
    }
}
