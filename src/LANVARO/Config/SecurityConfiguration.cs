/*
 * Security settings read and written as one XML element. ReadXml loads the whole element through
 * LINQ to XML, and WriteXml writes each value it reads back, so a written element round-trips.
 * Missing numbers read as 0, a missing flag as false, and a missing or empty key, IV or type as
 * null.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// Password rules, token lifetime and helper types.
    /// Custom XML: the types, key and IV are attributes, and the password rules sit in a child
    /// element.
    /// </summary>
    public class SecurityConfiguration : IXmlSerializable
    {
        /// <summary>
        /// Starting with an empty list lets ReadXml add rules without a null check.
        /// </summary>
        public SecurityConfiguration()
        {
            PasswordRequirements = new List<PasswordRequirement>();
        }

        public List<PasswordRequirement> PasswordRequirements { get; set; }

        public Type PasswordGeneratorType { get; set; }
        /// <summary>
        /// Read from XML as an int; its unit is not set here.
        /// </summary>
        public int TokenExpirationDuration { get; set; }
        public Type PasswordValidatorType { get; set; }

        public bool EnableProfileCache { get; set; }

        public int OTPExpiryInMinutes { get; set; }

        public Byte[] PrivateKey { get; set; }

        public Byte[] IV { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // XNode.ReadFrom consumes the entire current element and leaves the reader after it,
            // so no Skip is needed. From then on every value comes from the in-memory element.
            var element = (XElement)XNode.ReadFrom(reader);
            // An unknown type name leaves the property null instead of throwing.
            PasswordGeneratorType = ReadType(element, "passwordGenerator");
            PasswordValidatorType = ReadType(element, "passwordValidator");
            // The nullable cast yields null only when the attribute is absent. Present but
            // non-numeric text, including an empty value, throws a FormatException.
            TokenExpirationDuration = (int?)element.Attribute("tokenExpirationDuration") ?? 0;
            OTPExpiryInMinutes = (int?)element.Attribute("otpExpiryInMinutes") ?? 0;
            EnableProfileCache = (bool?)element.Attribute("enableProfileCache") ?? false;
            PrivateKey = ReadBytes(element, "privateKey");
            IV = ReadBytes(element, "iv");
            // Rules are appended, so reading into an instance that already holds rules keeps the
            // old ones as well.
            var requirements = element.Element("passwordRequirements");
            if (requirements != null)
            {
                // Each requirement's attributes are optional and default to null.
                foreach (var item in requirements.Elements("requirement"))
                {
                    PasswordRequirements.Add(new PasswordRequirement((string)item.Attribute("regex"), (string)item.Attribute("name"), (string)item.Attribute("description"), (string)item.Attribute("errorDescription")));
                }
            }
        }

        private static Type ReadType(XElement element, string name)
        {
            var value = (string)element.Attribute(name);
            // Empty means "not set", matching the empty string WriteXml writes for a null type.
            return string.IsNullOrEmpty(value) ? null : Type.GetType(value);
        }

        private static byte[] ReadBytes(XElement element, string name)
        {
            var value = (string)element.Attribute(name);
            // Non-Base64 text throws a FormatException. An empty value stands for a null array,
            // the form WriteXml gives a null key or IV.
            return string.IsNullOrEmpty(value) ? null : Convert.FromBase64String(value);
        }

        public void WriteXml(XmlWriter writer)
        {
            // The attributes are written in any order, since ReadXml looks each one up by name.
            writer.WriteAttributeString("passwordGenerator", PasswordGeneratorType == null ? string.Empty : System.Reflection.ReflectionHelper.GetFullName(PasswordGeneratorType));
            writer.WriteAttributeString("passwordValidator", PasswordValidatorType == null ? string.Empty : System.Reflection.ReflectionHelper.GetFullName(PasswordValidatorType));
            writer.WriteAttributeString("tokenExpirationDuration", XmlConvert.ToString(TokenExpirationDuration));
            writer.WriteAttributeString("otpExpiryInMinutes", XmlConvert.ToString(OTPExpiryInMinutes));
            writer.WriteAttributeString("enableProfileCache", XmlConvert.ToString(EnableProfileCache));
            // A key or IV that is not set yet is written empty; ConfigurationChecker sets both at
            // startup.
            writer.WriteAttributeString("privateKey", PrivateKey == null ? string.Empty : Convert.ToBase64String(PrivateKey));
            writer.WriteAttributeString("iv", IV == null ? string.Empty : Convert.ToBase64String(IV));
            // The wrapper element is always written, even when there are no rules.
            writer.WriteStartElement("passwordRequirements");
            if (PasswordRequirements != null)
            {
                foreach (PasswordRequirement requirement in PasswordRequirements)
                {
                    // Each rule field becomes an attribute named as ReadXml expects. A null field
                    // is written as an empty attribute and so reads back as an empty string, not
                    // null.
                    writer.WriteStartElement("requirement");
                    writer.WriteAttributeString("name", requirement.Name);
                    writer.WriteAttributeString("regex", requirement.RegEx);
                    writer.WriteAttributeString("description", requirement.Description);
                    writer.WriteAttributeString("errorDescription", requirement.ErrorDescription);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
    }
}
