/*
 * Base type for persisted content items that have a public URL. Before every create and update, it
 * fills an empty PublicationSettings.UrlName with a slug built from Name. GetUrl appends that
 * UrlName and a trailing slash to a base URL from a static resolver shared by all instances.
 * SetSiteInfoResolver must be called before any GetUrl call, and GetContentIDByName looks content
 * up by the same UrlName.
 */
using System;
using System.Linq;
using CALRIBEX.ASF.Model.Attribute;

namespace CALRIBEX.ASF.Model.CMS {
    [PersistedEntity]
    public abstract class LANVAROPublishedContent : Entity, IMXMSPublishedContent, IEntity, IUrlContainer {
        /// <summary>
        /// Shared by every content instance. GetUrl calls it directly, so it must be assigned
        /// through SetSiteInfoResolver first.
        /// </summary>
        private static ISiteInformationResolver _siteInformationResolver;
        private static string _defaultHost;

        #region Properties

        [Required]
        [PersistedProperty(Length = 50)]
        [Searchable]
        [DefaultSortValue]
        public virtual string Name { get; set; }

        public static ISiteInformationResolver SiteInformationResolver => _siteInformationResolver;

        public static void SetDefaultHost(string host) {
            _defaultHost = host;
        }

        public static void SetSiteInfoResolver(ISiteInformationResolver resolver) {
            _siteInformationResolver = resolver;
        }

        [PersistedState]
        [InsertPath]
        public virtual PublicationSettings PublicationSettings { get; set; }

        #endregion

        public virtual string GetUrl() {
            return GetUrl(_defaultHost);
        }

        public virtual string GetUrl(string host) {
            // Nothing is inserted between the base URL and UrlName, so the base must end with its
            // own separator. For example, a base of "/news/" and a UrlName of "cafe-en-bar" give
            // "/news/cafe-en-bar/".
            var baseUrl = _siteInformationResolver.ResolveBaseUrl(this, host);

            if (string.IsNullOrEmpty(baseUrl)) {
                return null;
            }

            if (PublicationSettings != null) {
                return $"{baseUrl}{PublicationSettings.UrlName}/";
            }

            return null;
        }

        /// <summary>
        /// This only fills a missing UrlName, so renaming content later keeps its existing URL, and
        /// an explicitly set UrlName is never overwritten.
        /// </summary>
        private void EnsureUrlNameSet() {
            if (PublicationSettings == null) {
                PublicationSettings = new PublicationSettings();
            }

            if (string.IsNullOrEmpty(PublicationSettings.UrlName)) {
                PublicationSettings.UrlName = CMSHelper.RemoveSpecialCharacters(Name);
            }
        }

        #region Construction

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Both the create and update hooks run EnsureUrlNameSet, so a UrlName cleared to empty is
        /// regenerated from Name on the next save.
        /// </summary>
        protected override void OnBeforeCreate() {
            base.OnBeforeCreate();
            EnsureUrlNameSet();
        }

        protected override void OnBeforeUpdate() {
            base.OnBeforeUpdate();
            EnsureUrlNameSet();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The match is on UrlName, not Name, and SingleOrDefault makes more than one matching item
        /// an error.
        /// </summary>
        public static Guid? GetContentIDByName(string name) {
            return EntityStore
                .Query<LANVAROPublishedContent>()
                .Where(i => i.PublicationSettings.UrlName == name)
                .Select(i => i.ID)
                .SingleOrDefault();
        }

        #endregion
    }

    /// <summary>
    /// Maps a content item and host to the base URL that GetUrl extends; a null or empty result
    /// makes GetUrl return null.
    /// </summary>
    public interface ISiteInformationResolver {
        string ResolveBaseUrl(IMXMSPublishedContent content, string host);
    }
}
