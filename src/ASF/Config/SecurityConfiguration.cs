/*
 * Security settings that serialize themselves: password generator and validator types, the
 * encryption key and IV as base64, and a list of password requirements. ReadXml parses the
 * attributes first, then scans for a passwordRequirements child and collects each requirement
 * element. It finally moves the reader past the security element. WriteXml emits the same layout,
 * so a saved file reads back to the same values. ConfigurationChecker fills in the key and IV
 * before it saves the configuration.
 */
using CALRIBEX.ASF.Model.Security;
using CALRIBEX.ASF.Services.Module;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class SecurityConfiguration : IXmlSerializable
    {
        public SecurityConfiguration() { 
            PasswordRequirements = new List<PasswordRequirement>();
        }

        public List<PasswordRequirement> PasswordRequirements { get; set; }

        public Type PasswordGeneratorType { get; set; }

        public Type PasswordValidatorType { get; set; }

        public Byte[] PrivateKey { get; set; }

        public Byte[] IV { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if(reader.MoveToAttribute("passwordGenerator") && !String.IsNullOrEmpty(reader.Value))
            {
                // Type.GetType without throwOnError returns null for an unknown name, so a bad
                // generator or validator name silently leaves the property null, unlike the logger
                // type.
                PasswordGeneratorType = Type.GetType(reader.Value);
            }
            if(reader.MoveToAttribute("passwordValidator") && !String.IsNullOrEmpty(reader.Value))
            {
                PasswordValidatorType = Type.GetType(reader.Value);
            }
            if (reader.MoveToAttribute("privateKey") && !String.IsNullOrEmpty(reader.Value))
            {
                // The key and IV must be valid base64, or Convert.FromBase64String throws and the
                // load fails.
                PrivateKey = Convert.FromBase64String(reader.Value);
            }
            if (reader.MoveToAttribute("iv") && !String.IsNullOrEmpty(reader.Value))
            {
                IV = Convert.FromBase64String(reader.Value);
            }
            reader.MoveToElement();
            // Depth of the security element, used below to find its end after the nested reading.
            int depth = reader.Depth;
            // When there is no passwordRequirements element, ReadToDescendant leaves the reader at
            // the end of the security element, so the list stays empty; so does an empty
            // passwordRequirements element, which has no end tag to read up to.
            if(reader.ReadToDescendant("passwordRequirements") && !reader.IsEmptyElement)
            {
                while(reader.Read())
                {
                    if(reader.NodeType == XmlNodeType.EndElement && reader.Name == "passwordRequirements")
                    {
                        break;
                    }
                    // Any requirement element before the closing passwordRequirements tag is
                    // taken, even one nested deeper. Attributes it lacks stay null, and they may
                    // appear in any order.
                    if(reader.NodeType == XmlNodeType.Element && reader.Name == "requirement")
                    {
                        PasswordRequirement requirement = new PasswordRequirement();
                        if(reader.MoveToAttribute("name"))
                        {
                            requirement.Name = reader.Value;
                        }
                        if(reader.MoveToAttribute("regex"))
                        {
                            requirement.RegEx = reader.Value;
                        }
                        if (reader.MoveToAttribute("errorDescription"))
                        {
                            requirement.ErrorDescription = reader.Value;
                        }
                        if (reader.MoveToAttribute("description"))
                        {
                            requirement.Description = reader.Value;
                        }
                        PasswordRequirements.Add(requirement);
                    }
                }
            }
            // Reads up to the security element's end and past it, so the next element is read
            // from the right place.
            while(reader.Depth > depth)
            {
                reader.Read();
            }
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            if(PasswordGeneratorType != null)
            {
                writer.WriteAttributeString("passwordGenerator", System.Reflection.ReflectionHelper.GetFullName(PasswordGeneratorType));
            }
            else
            {
                writer.WriteAttributeString("passwordGenerator", String.Empty);
            }
            if (PasswordValidatorType != null)
            {
                writer.WriteAttributeString("passwordValidator", System.Reflection.ReflectionHelper.GetFullName(PasswordValidatorType));
            }
            else
            {
                writer.WriteAttributeString("passwordValidator", String.Empty);
            }
            // Both arrays must be non-null here, since Convert.ToBase64String throws on null.
            writer.WriteAttributeString("privateKey", Convert.ToBase64String(PrivateKey));
            writer.WriteAttributeString("iv", Convert.ToBase64String(IV));
            // The passwordRequirements element is always written, empty when there are no
            // requirements, matching the layout ReadXml looks for.
            writer.WriteStartElement("passwordRequirements");
            if (PasswordRequirements != null)
            {
                foreach (PasswordRequirement requirement in PasswordRequirements)
                {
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

    /// <summary>
    /// One password rule: a regular expression plus texts that describe it and report a failure.
    /// They are stored as the regex, name, description and errorDescription attributes.
    /// </summary>
    public class PasswordRequirement
    {
        public String RegEx { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public String ErrorDescription { get; set; }
    }
}
