/*
 * Three shared instances, one each for titles, descriptions and examples, are created on first
 * access. On its first lookup, each instance asks Application.Current.Mapping.Model for its list
 * of translation types and wraps each type in a System.Resources.ResourceManager. Lookups search
 * those managers from last to first. A missing key returns either the key itself or an empty
 * string, depending on ReturnKeyOnNotFound.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Resources
{
	/// <summary>
	/// This class is used to access localized resources.
	/// </summary>
	public class ResourceManager
	{
        private enum ResourceType
		{
			Title,
			Description,
			Example
		}

        /// <summary>
        /// Fixed at construction. It selects which type list LoadResourceManagers requests and
        /// which not-found behaviour it sets.
        /// </summary>
        ResourceType _resourceType;
        /// <summary>
        /// Used only inside the Managers getter, around the null check and the load.
        /// </summary>
        object _resourceManagerLock = new object();
        private static ResourceManager _title;
        private static ResourceManager _example;
        private static ResourceManager _description;

        /// <summary>
        /// Defaults to true, but when an application is present LoadResourceManagers overwrites it
        /// for each kind. A value set before the first lookup is therefore replaced.
        /// </summary>
        bool returnKeyOnNotFound = true;

        public static ResourceManager Title
        {
            get 
            {
                if (_title == null)
                {
                    _title = new ResourceManager(ResourceType.Title);
                }
                return _title;
            }
        }

        public static ResourceManager Example
        {
            get 
            {
                if (_example == null)
                {
                    _example = new ResourceManager(ResourceType.Example);
                }
                return _example;
            }
        }

        /// <summary>
        /// Swaps in fresh title and description instances that reload their managers on next use.
        /// Code still holding the old instances keeps the old managers.
        /// </summary>
        internal static void Reload()
        {
            _title = new ResourceManager(ResourceType.Title);
            _description = new ResourceManager(ResourceType.Description);
        }

        public static ResourceManager Description
        {
            get 
            {
                if (_description == null)
                {
                    _description = new ResourceManager(ResourceType.Description);
                }
                return _description;
            }
        }

        private ResourceManager(ResourceType type)
        {
            _resourceType = type;
        }

        /// <summary>
        /// Stays null until the first read of Managers. If Application.Current was null then, it
        /// remains null and later reads try loading again.
        /// </summary>
        List<System.Resources.ResourceManager> managers;
        void LoadResourceManagers()
        {
            IEnumerable<Type> types = null;
            // With no current application nothing is loaded, so lookups fall straight through to
            // the not-found rule.
            if (Application.Current != null)
            {
                switch (_resourceType)
                {
                    case ResourceType.Description:
                        types = Application.Current.Mapping.Model.GetDescriptionTranslationTypes();
                        ReturnKeyOnNotFound = false;
                        break;
                    case ResourceType.Title:
                        types = Application.Current.Mapping.Model.GetTitleTranslationTypes();
                        ReturnKeyOnNotFound = true;
                        break;
                    case ResourceType.Example:
                        types = Application.Current.Mapping.Model.GetExampleTranslationTypes();
                        ReturnKeyOnNotFound = true;
                        break;
                }

                managers = new List<System.Resources.ResourceManager>();
                // Null entries in the type sequence are skipped. Each remaining type gets a
                // manager that reads the resources associated with that type.
                foreach (Type type in types)
                {
                    if (type != null)
                    {
                        System.Resources.ResourceManager manager = new System.Resources.ResourceManager(type);
                        managers.Add(manager);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current list of <see cref="System.Resources.ResourceManager"/> available for the key.
        /// (Power users may call this directly if they need more access.)
        /// </summary>
        protected List<System.Resources.ResourceManager> Managers
        {
            get
            {
                // Locking around the check and the load means concurrent first reads build the
                // list only once.
                lock (_resourceManagerLock)
                {
                    if (this.managers == null)
                        this.LoadResourceManagers();
                }

                return this.managers;
            }
        }

        /// <summary>
        /// Gets/sets whether to return the key name if the resource is not found. (default is TRUE)
        /// </summary>
        public bool ReturnKeyOnNotFound
        {
            get { return returnKeyOnNotFound; }
            set { returnKeyOnNotFound = value; }
        }

		/// <summary>
		/// Returns the value of the specified string resource.
		/// </summary>
		public string GetResource(string keyName)
		{
            // A null or empty key returns an empty string whatever ReturnKeyOnNotFound says.
            if (string.IsNullOrEmpty(keyName))
                return "";

            if (Managers != null)
            {
                // Searches backwards. With types [A, B] that both define "Save", B's value is
                // returned, so later types take precedence. An empty value is treated as missing
                // and the search continues.
                for (int i = Managers.Count - 1; i > -1; i--)
                {
                    // GetString without a culture argument uses the current UI culture.
                    string result = Managers[i].GetString(keyName);

                    if (!string.IsNullOrEmpty(result))
                        return result;
                }

            }
            // For a missing key "Name", Title and Example return "Name" while Description returns
            // an empty string.
            if (ReturnKeyOnNotFound)
            {
                return keyName;
            }

            return string.Empty;
		}

        /// <summary>
        /// returns true if the a resource is available with the specified key.
        /// </summary>
        public bool HasResource(string keyName)
        {
            // Uses the same backward search as GetResource. A key whose value is an empty string
            // counts as absent.
            if (string.IsNullOrEmpty(keyName))
                return false;

            if (Managers != null)
            {
                for (int i = Managers.Count - 1; i > -1; i--)
                {
                    if (!string.IsNullOrEmpty(Managers[i].GetString(keyName)))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
	}
}
