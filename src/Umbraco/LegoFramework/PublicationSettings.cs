/*
 * Holds the required URL name that GetUrl appends to a site's base URL.
 */
using System;
using System.Web;
using CALRIBEX.ASF.Model.Attribute;

namespace CALRIBEX.Umbraco.LegoFramework
{
  public class PublicationSettings
  {
    [PersistedProperty]
    [Required]
    public virtual String UrlName { get; set; }
  }
}
