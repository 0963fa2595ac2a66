/*
 * Entity-store settings that serialize themselves as attributes of a single XML element through
 * IXmlSerializable. ReadXml reads each known attribute only if present, so absent ones keep their
 * defaults of false, 0 or null. It then leaves the reader past the element so the enclosing
 * serializer can continue. WriteXml writes all five attributes every time.
 */
#region Using Directives

using System;
using System.Net.Mail;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class EntityStoreConfiguration : IXmlSerializable
    {
        public EntityStoreConfiguration()
        {
        }

        public bool AutoUpdateDatastore { get; set; }

        public Type Type { get; set; }
        public bool Cache { get; set; }
        public int CacheTimeout { get; set; }
        public bool Debug { get; set; }

        public XmlSchema GetSchema()
        {
            // No schema is supplied; returning null is allowed for IXmlSerializable.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The flag attributes use XML Schema boolean syntax, so "true", "false", "1" and "0"
            // are accepted and other text throws.
            if (reader.MoveToAttribute("auto-update"))
            {
                AutoUpdateDatastore = reader.ReadContentAsBoolean();
            }
            if (reader.MoveToAttribute("debug"))
            {
                Debug = reader.ReadContentAsBoolean();
            }
            if (reader.MoveToAttribute("cache"))
            {
                Cache = reader.ReadContentAsBoolean();
            }
            if (reader.MoveToAttribute("cacheTimeout"))
            {
                // Text that is not an integer throws rather than being ignored.
                CacheTimeout = reader.ReadContentAsInt();
            }
            if (reader.MoveToAttribute("type"))
            {
                String typeName = reader.ReadContentAsString();
                // An empty type attribute, as WriteXml writes when Type is null, leaves Type
                // unchanged.
                if (!String.IsNullOrEmpty(typeName))
                {
                    // A type name that cannot be resolved throws rather than leaving Type null.
                    Type = Type.GetType(typeName, true);
                }
            }
            // Returning to the owning element and skipping it moves the reader past this element
            // and any content it holds, which the caller expects once ReadXml returns.
            reader.MoveToElement();
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // XmlConvert writes booleans as "true" or "false", which the reads above accept back.
            writer.WriteAttributeString("auto-update", XmlConvert.ToString(AutoUpdateDatastore));
            writer.WriteAttributeString("debug", XmlConvert.ToString(Debug));
            writer.WriteAttributeString("cache", XmlConvert.ToString(Cache));
            writer.WriteAttributeString("cacheTimeout", XmlConvert.ToString(CacheTimeout));
            // The type is written as its full name, to be read back through Type.GetType.
            writer.WriteAttributeString("type", Type == null ? string.Empty : System.Reflection.ReflectionHelper.GetFullName(Type));
        }
    }
}
