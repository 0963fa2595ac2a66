#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// The application's local time zone, as an offset in hours from UTC, and its culture.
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

        public DateTime GetLocalDateTime()
        {
            return DateTime.UtcNow.AddHours(TimezoneOffset);
        }
    }
}
