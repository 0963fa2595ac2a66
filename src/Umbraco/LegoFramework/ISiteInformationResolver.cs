/*
 * Contract mapping published content and a host to its base URL.
 */
using System;

namespace CALRIBEX.Umbraco.LegoFramework
{
  public interface ISiteInformationResolver
  {
    String ResolveBaseUrl(IMXMSPublishedContent content, String host);

  }
}
