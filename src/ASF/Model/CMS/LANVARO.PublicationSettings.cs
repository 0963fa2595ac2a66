/*
 * Holds a content item's persisted URL name, which LANVAROPublishedContent derives from its Name
 * when empty and appends to base URLs.
 */
using CALRIBEX.ASF.Model.Attribute;

namespace CALRIBEX.ASF.Model.CMS {
    public class PublicationSettings {
        #region Properties

        [PersistedProperty]
        public virtual string UrlName { get; set; }

        #endregion

        #region Construction
        #endregion

        #region Public Methods
        #endregion

        #region Private Methods
        #endregion

        #region Internal Methods
        #endregion
    }
}
