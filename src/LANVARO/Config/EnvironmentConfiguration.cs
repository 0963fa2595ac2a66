#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// The application's local time zone, as an offset in hours from UTC, its culture and the
    /// outside services it uses.
    /// </summary>
    public class EnvironmentConfiguration
    {
        [XmlAttribute("timezoneOffset")]
        public int TimezoneOffset { get; set; }

        /// <summary>
        /// Culture name such as "nl-NL"; empty means the invariant culture.
        /// </summary>
        [XmlAttribute("culture")]
        public string Culture { get; set; }

        /// <summary>
        /// The address of the IP geolocation service; the IP address is appended to it.
        /// </summary>
        [XmlAttribute("ipDataUrl")]
        public string IPDataUrl { get; set; } = "https://api.ipdata.co/";

        public DateTime GetLocalDateTime()
        {
            return DateTime.UtcNow.AddHours(TimezoneOffset);
        }
    }
}
