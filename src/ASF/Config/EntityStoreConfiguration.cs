/*
 * Entity store settings read from attributes, with the adapter settings in a nested element.
 */
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.Entities;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class EntityStoreConfiguration
    {
        /// <summary>
        /// Creating Adapter here keeps it non-null when the adapter element is absent. Absent
        /// boolean attributes read as false, and an absent defaultSearchMode leaves the enum's zero
        /// value.
        /// </summary>
        public EntityStoreConfiguration()
        {
            this.Adapter = new AdapterConfiguration();
        }

        [XmlAttribute("eager")]
        public Boolean Eager { get; set; }

        [XmlAttribute("auto-update")]
        public Boolean AutoUpdateDatastore { get; set; }

        [XmlAttribute("readonly")]
        public Boolean Readonly { get; set; }

        [XmlAttribute("defaultSearchMode")]
        public QuickSearchMode DefaultSearchMode { get; set; }

        [XmlElement("adapter")]
        public AdapterConfiguration Adapter { get; set; }
    }
}
