/*
 * Stored API key entity that acts as a security profile for key-based callers. On creation, and
 * again through Regenerate, it builds a token from its ID and creation date and stores the
 * encrypted result in Key. GetByApiKey then matches Key by exact string. The key issuer reads the
 * enabled settings and the two address lists when granting access, and GetStatus reports the same
 * enabled flag. Login is always allowed here, and language and short name are empty, so the access
 * rules sit in the issuer.
 */
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CALRIBEX.LANVARO.Security.Principal
{
    [PersistedEntity]
    public class ApiKey : Entity, ISecurityProfile, IStatusContainer
    {
        [PersistedState, Required]
        public virtual string Name { get; set; }

        [ModelMethod(GroupName = "Key", ConfirmMessage = "Are you sure you wish to generate a new key? The old key will be invalid and unusable!")]
        public virtual void Regenerate()
        {
            this.GenerateKey();
        }

        /// <summary>
        /// Reads through the cached query and returns null when no key matches, which includes any
        /// value that Regenerate has since replaced.
        /// </summary>
        public static ApiKey GetByApiKey(string apikey)
        {
            return EntityStore.CachedQuery<ApiKey>().Where(i => i.Key == apikey).FirstOrDefault();
        }

        [PersistedProperty(Length = 1000), Availability(Availability.ReadOnly), PropertyContext("key")]
        public virtual string Key { get; set; }

        public virtual CultureInfo Language
        {
            get { return null; }
        }

        [PersistedState, InsertPath]
        public virtual ApiKeySettings Settings { get; set; }

        [PersistedState, InsertPath]
        public virtual IList<string> BannedAddresses { get; set; }

        [PersistedState, InsertPath]
        public virtual IList<string> AllowedAddresses { get; set; }

        [PersistedState, InsertPath, PropertyContext("profile")]
        public virtual IList<string> Profiles { get; set; }

        public virtual DateTime GetIssuedDate()
        {
            return this.CreatedDate;
        }

        public virtual IEnumerable<string> GetProfiles()
        {
            return this.Profiles;
        }

        #region ISecurityProfile Members

        public virtual bool IsAllowedLogin()
        {
            return true;
        }

        #endregion

        #region ISecurityProfile Members

        public virtual string GetShortName()
        {
            return String.Empty;
        }

        #endregion

        /// <summary>
        /// The token carries the entity ID and the issue date as text, and the encrypted output
        /// overwrites Key, so any earlier value is lost.
        /// </summary>
        private void GenerateKey()
        {
            TokenData token = new TokenData();
            token.ID = base.ID;
            token.ValidityTimeStamp = this.GetIssuedDate().ToString("yyyy-M-d h:m:s");
            this.Key = TokenGenerator.Encrypt(token, 0);
        }

        public override void OnCreating()
        {
            GenerateKey();
        }

        public override string ToString()
        {
            return this.Name;
        }

        #region IStatusContainer Members

        /// <summary>
        /// Uses the same rule as the issuer: missing or disabled settings are reported as critical.
        /// </summary>
        public virtual CALRIBEX.LANVARO.Model.EntityStatus GetStatus()
        {
            if (Settings == null || !Settings.Enabled)
                return new EntityStatus(EntityStatus.StatusSeverity.Critical, "disabled");

            return new EntityStatus(EntityStatus.StatusSeverity.Medium, "enabled");
        }

        #endregion
    }
}
