/*
 * Grants everything: each allow check returns true and each deny check returns false, whatever
 * action, path, feature name or API type is passed. GetPolicy returns this same object for any
 * class, so the answers hold at the entity level too. The default environment is the first class
 * of the loaded model that is a module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Security.AccessPolicy.BuiltIn
{
    public class FullAccessUserPolicy : IUserPolicy, IAccessPolicy
    {
        public Class GetDefaultEnvironment()
        {
            // FirstOrDefault yields null when no class in the model is marked as a module.
            return Application.Current.Mapping.Model.GetModel(true).Where(i => i.ModuleItem.IsModule).FirstOrDefault();
        }

        public IEnumerable<CALRIBEX.LANVARO.Model.DataFilter.IDataFilter> GetFilters()
        {
            // Returns null rather than an empty sequence, so callers have to handle null for the
            // filters and for both sub-selection lookups.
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
            return true;
        }

        public bool IsAllowed(ApplicationAction action)
        {
            return true;
        }

        public bool IsAllowed(ApplicationAction action, string path)
        {
            return true;
        }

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
            return true;
        }
    }
}
