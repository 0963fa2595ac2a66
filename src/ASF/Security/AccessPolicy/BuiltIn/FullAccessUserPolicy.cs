/*
 * A user policy that answers for every class with itself, allows every feature, action and path,
 * denies none, and adds no filters or sub-selections.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Security.AccessPolicy.BuiltIn
{
    public class FullAccessUserPolicy : IUserPolicy, IAccessPolicy
    {
        /// <summary>
        /// Returns the first class from the application's model, read with GetModel(true), whose
        /// ModuleItem is a module, or null if there is none.
        /// </summary>
        public Class GetDefaultEnvironment()
        {
            return Application.Current.Mapping.Model.GetModel(true).Where(i => i.ModuleItem.IsModule).FirstOrDefault();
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

        public bool IsAllowed(string name)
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

        /// <summary>
        /// Because nothing is denied here, a deny from another policy combined with this one in
        /// AccessProfile still overrides these allows.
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
