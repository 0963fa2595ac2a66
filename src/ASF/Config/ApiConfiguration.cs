/*
 * XML-bound API settings: CORS origin rules, error-detail and metadata-publishing flags, and the
 * IsOriginAllowed check over them.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;



namespace CALRIBEX.ASF.Config
{
	public class APIAllowedOrigin
	{
		[XmlAttribute("url")]
		public String Url { get; set; }
	}
	public class APIConfiguration
	{
		
		[XmlAttribute("allowallorigins")]
		public Boolean AllowAllOrigins { get; set; }

		[XmlAttribute("allowallcorsheaders")]
		public Boolean AllowAllCORSHeaders { get; set; }

		[XmlAttribute("sendErrorDetailsInMessageBody")]
		public Boolean SendErrorDetailsInMessageBody { get; set; }

		[XmlAttribute("publishmetadata")]
		public Boolean PublishMetaData { get; set; }

		public Boolean IsOriginAllowed(String origin)
		{
			if (this.AllowAllOrigins)
			{
				return true;
			}
			if (this.AllowedOrigins != null)
			{
				foreach (var item in this.AllowedOrigins)
				{
					if (!String.IsNullOrEmpty(item.Url))
					{
						if (String.Equals(item.Url, origin, StringComparison.InvariantCultureIgnoreCase))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		[XmlArray("allowedorigins")]
		[XmlArrayItem("item")]
		public List<APIAllowedOrigin> AllowedOrigins { get; set; }
       
	}
}
