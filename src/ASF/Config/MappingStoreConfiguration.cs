/*
 * Mapping store settings with a single modelValidationEnabled attribute, which reads as false when
 * absent.
 */
using System;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class MappingStoreConfiguration
    {
        public MappingStoreConfiguration()
        {
        }

        [XmlAttribute(AttributeName = "modelValidationEnabled")]
        public Boolean ModelValidationEnabled { get; set; }
    }
}
