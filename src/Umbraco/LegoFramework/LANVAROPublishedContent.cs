/*
 * Builds public URLs for persisted content by appending its URL name to a base URL from a static,
 * shared resolver, which SetSiteInfoResolver must set before any GetUrl call.
 */
using System;
using System.Linq;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.Attribute;

namespace CALRIBEX.Umbraco.LegoFramework
{
  [PersistedEntity]
  public abstract class LANVAROPublishedContent : Entity, IMXMSPublishedContent
  {

    private static ISiteInformationResolver _siteInformationResolver;

    private static string _defaultHost;

    public static ISiteInformationResolver SiteInformationResolver { get { return _siteInformationResolver; } }

    public static void SetDefaultHost(String host)
    {
      _defaultHost = host;
    }
    public static void SetSiteInfoResolver(ISiteInformationResolver resolver)
    {
      _siteInformationResolver = resolver;
    }
    [PersistedState]
    [InsertPath]
    public virtual PublicationSettings PublicationSettings { get; set; }
    public virtual string GetUrl()
    {
      // Uses the host given to SetDefaultHost, which stays null until that is called.
      return GetUrl(_defaultHost);
    }

    /// <summary>
    /// Returns null when the resolver yields no base URL or the settings are missing; a base of
    /// "/site/" with UrlName "news" gives "/site/news/".
    /// </summary>
    public virtual string GetUrl(String host)
    {
      String baseUrl = _siteInformationResolver.ResolveBaseUrl(this, host);
      if (String.IsNullOrEmpty(baseUrl))
      {
        return null;
      }

      if (this.PublicationSettings != null)
      {
        return string.Format("{0}{1}/", baseUrl, this.PublicationSettings.UrlName);
      }

      return null;
    }

    /// <summary>
    /// Matches the URL name exactly; SingleOrDefault throws if more than one item matches.
    /// </summary>
    public static Guid? GetContentIDByName(String name)
    {
      return EntityStore.Query<LANVAROPublishedContent>()
        .Where(i => i.PublicationSettings.UrlName == name)
        .Select(i => i.ID)
        .SingleOrDefault();
    }
  }
}
