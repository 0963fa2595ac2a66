/*
 * Persisted API key that acts as a security profile, so a request carrying a key can be handled
 * like a signed-in account.
 */
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.Attribute;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CALRIBEX.ASF.Security.Principal
{
    [PersistedEntity]
    [ModuleItem("Api Keys", IsSetting = true)]
    public class ApiKey : Entity, ISecurityProfile
    {
        [PersistedProperty(Length = 1000)]
        public virtual string Key { get; set; }

        public virtual CultureInfo Language
        {
            get
            {
                return null;
            }
        }


        public virtual DateTime GetIssuedDate()
        {
            return CreatedDate;
        }

        /// <summary>
        /// Every key gets the single fullaccess profile, and IsAllowedLogin always returns true for
        /// it.
        /// </summary>
        public virtual IEnumerable<string> GetProfiles()
        {
            return new List<string>() { "fullaccess" };
        }

        public virtual bool IsAllowedLogin()
        {
            return true;
        }

        public static ApiKey GetByApiKey(string apikey)
        {
            // Compares the key exactly against the cached query; returns null when nothing
            // matches, and the first one found if several match.
            return EntityStore.CachedQuery<ApiKey>().Where(i => i.Key == apikey).FirstOrDefault();
        }
    }
}
