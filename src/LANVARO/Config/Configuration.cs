/*
 * Loads and saves configuration classes as XML files, one file per class, found through the
 * ConfigurationRootAttribute on the class. Load falls back to a fresh default instance when the
 * file is missing, or when it is unreadable and throwOnError is false. LoadFromFile and
 * LoadFromStream do the XmlSerializer work, and Save writes the whole document in one call. For
 * example, ApplicationConfiguration, tagged asf, lives at Config/asf.config under the application
 * root.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Config.Attribute;
using CALRIBEX.LANVARO.Resources;
using System.Reflection;

namespace CALRIBEX.LANVARO.Config
{
    public class Configuration
    {
        /// <summary>
        /// T must carry ConfigurationRootAttribute; without it, attribute is null and building the
        /// path throws a NullReferenceException.
        /// </summary>
        public static FileInfo GetConfigurationFileLocation<T>()
        {
            var attribute = typeof(T).GetCustomAttribute<ConfigurationRootAttribute>(false);
            var baseDirectory = Application.Current.ApplicationRootDirectory;
            return new FileInfo(System.IO.Path.Combine(baseDirectory, "Config", attribute.Name + ".config"));
        }

        public static T Load<T>()
        {
            return Load<T>(true);
        }

        public static T Load<T>(bool throwOnError)
        {
            var filePath = GetConfigurationFileLocation<T>();

            if (filePath.Exists)
            {
                var configuration = LoadFromFile<T>(throwOnError);

                // Null only arrives here when throwOnError is false and the file failed to
                // deserialize, so a broken file quietly yields defaults.
                if (configuration == null)
                    return LoadDefaultConfiguration<T>();

                return configuration;
            }
            return LoadDefaultConfiguration<T>();
        }

        public static bool Exists<T>()
        {
            var filePath = GetConfigurationFileLocation<T>();
            return filePath.Exists;
        }

        public static T LoadFromFile<T>(bool throwOnError)
        {
            var file = GetConfigurationFileLocation<T>();

            try
            {
                var serializer = new XmlSerializer(typeof(T));// Creates the serializer

                using (var stream = file.OpenRead())
                {
                    return LoadFromStream<T>(stream);
                }
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer reports bad XML as InvalidOperationException with the real cause
                // as InnerException, so that message is preferred. Other exceptions, such as IO
                // errors opening the file, are not caught here.
                if (throwOnError)
                {
                    if (ex.InnerException != null)
                    {
                        throw new InvalidConfigurationFileException(file.Name, ex.InnerException.Message, ex);
                    }
                    else
                    {
                        throw new InvalidConfigurationFileException(file.Name, string.Format("There is an error in the configuration file {0}, please examine the log files for details", file.Name), ex);
                    }
                }
                else
                {
                    return default(T); // return default (null)
                }
            }
        }

        public static T LoadFromStream<T>(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(T));
            XmlReader reader = XmlReader.Create(stream);

            return (T)serializer.Deserialize(reader);
        }


        public static void Save<T>(T item)
        {
            var configFile = GetConfigurationFileLocation<T>();
            using (var memstream = new System.IO.MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(T));// Creates the serializer

                // File.WriteAllBytes fails on a read-only file, so the flag is cleared first.
                if (configFile.Exists && configFile.Attributes.HasFlag(FileAttributes.ReadOnly))
                {
                    configFile.Attributes = configFile.Attributes & ~FileAttributes.ReadOnly;
                }

                // Serializing into memory first means a serialization error throws before the file
                // on disk is written.
                serializer.Serialize(memstream, item, ApplicationConfiguration.SerializerNamespaces);

                System.IO.File.WriteAllBytes(configFile.FullName, memstream.ToArray());
            }
        }

        public static T LoadDefaultConfiguration<T>()
        {
            // Needs a public parameterless constructor on T.
            return Activator.CreateInstance<T>();
        }
    }
}
