/*
 * Describes one report generator type for selection and display. Access depends on the given
 * profiles and the current user. The entry is user-selectable by default and allows no time-period
 * filter, and the fluent methods change those defaults and return the same object. Label and
 * Description are looked up through the resource key in the application's mapping model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.LANVARO.Mapping
{   
    public class ReportGeneratorConfiguration
    {
        private IEnumerable<String> _profiles;

        public ReportGeneratorConfiguration(Type generator, String resourceKey, IEnumerable<String> profiles)
        {
            this.IsUserSelectable = true;
            this.ResourceKey = resourceKey;
            this.Generator = generator;
            this._profiles = profiles;
        }

        public Boolean CanAccess()
        {
            // Profiles must not be null. An empty list opens the report to everyone, even when no
            // user is signed in.
            if (_profiles.Count() == 0)
            {
                return true;
            }

            if (Application.Current.User.IsSignedIn == false)
            {
                return false;
            }

            // One matching profile is enough: with profiles {"a","b"}, a signed-in user who has
            // only "b" gets access.
            return  _profiles.Any(i => Application.Current.User.HasProfile(i));
        }

        public Type Generator
        {
            get;
            private set;
        }

        public Boolean IsUserSelectable 
        { 
            get; 
            private set; 
        }

        public Boolean CanFilterTimePeriod
        {
            get;
            private set;
        }

        public ReportGeneratorConfiguration DisableUserSelectable()
        {
            this.IsUserSelectable = false;
            return this;
        }

        public ReportGeneratorConfiguration EnableFilterTimePeriod()
        {
            this.CanFilterTimePeriod = true;
            return this;
        }

        protected String ResourceKey
        {
            get;
            set;
        }

        public string Category
        {
            get;
            set;
        }


        public String Label
        {
            get
            {
                // The translation is fetched on every read, with nothing cached, so it always
                // reflects the current model.
                return Application.Current.Mapping.Model.GetTitleTranslation(this.ResourceKey);
            }
        }

        public String Description
        {
            get
            {
                return Application.Current.Mapping.Model.GetDescriptionTranslation(this.ResourceKey);
            }
        }
    }
}
