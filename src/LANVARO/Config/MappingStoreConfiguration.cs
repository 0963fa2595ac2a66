/*
 * Mapping store switch read from the modelValidationEnabled attribute; it is false when that
 * attribute is absent.
 */
using System.Xml.Serialization;

namespace CALRIBEX.LANVARO.Config
{
    public class MappingStoreConfiguration
    {
        [XmlAttribute(AttributeName="modelValidationEnabled")]
        public bool ModelValidationEnabled { get; set; }
    }
}
