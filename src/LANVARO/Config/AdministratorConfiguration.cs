/*
 * XML-mapped administrator settings. They hold an email attribute plus allowedAddresses and
 * allowedDomains lists, each entry an element with its text in a value attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class AllowedAdministratorAddress
    {
        [XmlAttribute("value")]
        public string Address { get; set; }
    }

    public class AllowedAdministratorDomains
    {
        [XmlAttribute("value")]
        public string Domain { get; set; }
    }

    public class AdministratorConfiguration
    {
        [XmlAttribute("email")]
        public string Email { get; set; }

        /// <summary>
        /// No constructor creates these lists, so they stay null unless the XML or a caller
        /// supplies them.
        /// </summary>
        [XmlArray("allowedAddresses")]
        [XmlArrayItem("address")]
        public List<AllowedAdministratorAddress> AllowedAddresses { get; set; }

        [XmlArray("allowedDomains")]
        [XmlArrayItem("domain")]
        public List<AllowedAdministratorDomains> AllowedDomains { get; set; }
    }
}
