/*
 * Holds the application's root settings, stored in Config\asf.config under the application root
 * because of its ConfigurationRoot name, with <configuration> as the XML root element. Each
 * section is a child element mapped to its own settings class. The constructor creates every
 * section, so each one stays non-null with its defaults even when its element is missing. The same
 * holds when there is no file and Configuration.Load returns a plain new instance. Save hands the
 * whole object to Configuration.Save, which writes it back to the same file using
 * SerializerNamespaces.
 */
using CALRIBEX.ASF.Config.Attribute;
using System;
using System.IO;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    [ConfigurationRoot("asf")]
    [XmlRoot(ElementName = "configuration")]
    public class ApplicationConfiguration
    {
        /// <summary>
        /// Written as an attribute on the &lt;configuration&gt; root; null when the attribute is
        /// absent.
        /// </summary>
        [XmlAttribute("applicationName")]
        public String ApplicationName { get; set; }


        /// <summary>
        /// An empty prefix mapped to an empty namespace stops XmlSerializer from adding its default
        /// xsi and xsd namespace declarations to the saved root element.
        /// </summary>
        static ApplicationConfiguration()
        {
            SerializerNamespaces = new XmlSerializerNamespaces();
            SerializerNamespaces.Add("", "");
        }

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

        /// <summary>
        /// Configuration.Save uses this for every configuration type it writes, not just this one.
        /// </summary>
        public static XmlSerializerNamespaces SerializerNamespaces { get; private set; }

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


        public void Save()
        {
            Configuration.Save(this);
        }

        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }
    }
}
