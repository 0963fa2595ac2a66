/*
 * Root object of the main XML configuration, stored as Config/asf.config with one child element
 * per settings section. Instances come from Configuration.Load or from the constructor, and Save
 * writes the current state back through Configuration.Save.
 */
using System;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Config.Attribute;

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// The positional "asf" sets ElementName, and the named ElementName argument then overrides it,
    /// so the root element is configuration.
    /// </summary>
    [XmlRoot("asf", ElementName = "configuration")]
    [ConfigurationRoot("asf")]
    public class ApplicationConfiguration
    {
        /// <summary>
        /// Mapping an empty prefix to an empty namespace makes XmlSerializer leave out the default
        /// xsi and xsd declarations. Configuration.Save passes this set for every configuration
        /// type.
        /// </summary>
        static ApplicationConfiguration()
        {
            SerializerNamespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
            SerializerNamespaces.Add("", "");
        }

        /// <summary>
        /// Every section starts non-null, so a default instance is usable at once. XmlSerializer
        /// also runs this constructor, so sections absent from the file keep these defaults.
        /// </summary>
        public ApplicationConfiguration()
        {
            this.EntityStore = new EntityStoreConfiguration();
            this.Environment = new EnvironmentConfiguration();
            this.FileStore = new FileStoreConfiguration();
            this.MappingStore = new MappingStoreConfiguration();
            this.MediaStore = new MediaStoreConfiguration();
            this.Module = new ModuleConfiguration();
            this.Security = new SecurityConfiguration();
            this.Logging = new LoggingSettings();
            this.Administrator = new AdministratorConfiguration();
            this.MailServer = new MailServerConfiguration();
            this.API = new APIConfiguration();
        }

        public void Save()
        {
            Configuration.Save(this);
        }

        [XmlAttribute("applicationName")]
        public string ApplicationName { get; set; }
        public static System.Xml.Serialization.XmlSerializerNamespaces SerializerNamespaces { get; private set; }

        [XmlElement(ElementName = "environment")]
        public EnvironmentConfiguration Environment { get; set; }

        [XmlElement(ElementName = "mailserver")]
        public MailServerConfiguration MailServer { get; set; }
        [XmlElement(ElementName = "module")]
        public ModuleConfiguration Module { get; set; }
        [XmlElement(ElementName = "logging")]
        public LoggingSettings Logging { get; set; }
        [XmlElement(ElementName = "administrator")]
        public AdministratorConfiguration Administrator { get; set; }
        [XmlElement(ElementName = "entitystore")]
        public EntityStoreConfiguration EntityStore { get; set; }
        [XmlElement(ElementName = "filestore")]
        public FileStoreConfiguration FileStore { get; set; }
        [XmlElement(ElementName = "mappingstore")]
        public MappingStoreConfiguration MappingStore { get; set; }
        [XmlElement(ElementName = "mediastore")]
        public MediaStoreConfiguration MediaStore { get; set; }
        [XmlElement(ElementName = "api")]
        public APIConfiguration API { get; set; }
        [XmlElement(ElementName = "security")]
        public SecurityConfiguration Security { get; set; }

        /// <summary>
        /// Clears the given flag bits; for example, ReadOnly | Archive with ReadOnly removed leaves
        /// Archive.
        /// </summary>
        private static System.IO.FileAttributes RemoveAttribute(System.IO.FileAttributes attributes, System.IO.FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }
    }
}
