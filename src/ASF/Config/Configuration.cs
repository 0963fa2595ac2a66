/*
 * Loads and saves configuration objects as XML files, one file per type. A type names its file
 * through ConfigurationRootAttribute, and every method resolves the path through
 * GetConfigurationFileLocation, so Load, LoadFromFile, Exists and Save for the same T all touch
 * the same file. Load falls back to a fresh instance from LoadDefaultConfiguration when the file
 * is absent, or unreadable with throwOnError off. Deserialization itself goes through
 * LoadFromStream.
 */
using CALRIBEX.ASF.Config.Attribute;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class Configuration
    {
        /// <summary>
        /// T must carry ConfigurationRootAttribute directly, since inherited attributes are not
        /// searched and the attribute is dereferenced unchecked. With root directory R and name
        /// "asf" the result is R\Config\asf.config; the file need not exist.
        /// </summary>
        public static FileInfo GetConfigurationFileLocation<T>()
        {
            ConfigurationRootAttribute attribute = typeof(T).GetCustomAttribute<ConfigurationRootAttribute>(false);
            String baseDirectory = Application.Current.ApplicationRootDirectory;
            return new FileInfo(String.Format(@"{0}\Config\{1}.config", baseDirectory, attribute.Name));
        }

        public static T Load<T>()
        {
            return Load<T>(true);
        }

        /// <summary>
        /// With throwOnError false, a malformed file makes LoadFromFile return default(T), null for
        /// a reference type, so the caller silently gets default settings instead.
        /// </summary>
        public static T Load<T>(Boolean throwOnError)
        {
            if(GetConfigurationFileLocation<T>().Exists)
            {
                T loaded = LoadFromFile<T>(throwOnError);
                if (loaded == null)
                    return LoadDefaultConfiguration<T>();
                else return loaded;
            }
            else
            {
                return LoadDefaultConfiguration<T>();
            }
        }

        public static Boolean Exists<T>()
        {
            return GetConfigurationFileLocation<T>().Exists;
        }

        /// <summary>
        /// Only InvalidOperationException is caught, the type XmlSerializer wraps parse and
        /// conversion errors in; a missing file or an access failure from OpenRead propagates
        /// unchanged.
        /// </summary>
        public static T LoadFromFile<T>(Boolean throwOnError)
        {
            FileInfo info = GetConfigurationFileLocation<T>();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (FileStream stream = info.OpenRead())
                {
                    return LoadFromStream<T>(stream);
                }
            }
            catch (InvalidOperationException ex)
            {
                if(throwOnError)
                {
                    // When there is an inner exception, its message is used as the more specific
                    // description; otherwise a generic message naming the file is built.
                    if(ex.InnerException != null)
                    {
                        throw new InvalidConfigurationFileException(info.Name, ex.InnerException.Message, ex);
                    }
                    else
                    {
                        throw new InvalidConfigurationFileException(info.Name, String.Format("There is an error in the configuration file {0}, please examine the log files for details", info.Name), ex);
                    }
                }
                else
                {
                    return default(T);
                }
            }
        }


        public static T LoadFromStream<T>(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream);
            return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Serializes into memory first and then writes the file in one call, so a serialization
        /// failure leaves the existing file untouched, though a ReadOnly flag will already have
        /// been cleared. The write replaces the file's contents completely.
        /// </summary>
        public static void Save<T>(T item)
        {
            FileInfo info = GetConfigurationFileLocation<T>();
            using (MemoryStream stream = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // File.WriteAllBytes would fail on a read-only file, so the flag is cleared first;
                // the file stays writable afterwards.
                if (info.Exists && info.Attributes.HasFlag(FileAttributes.ReadOnly))
                {
                    info.Attributes &= ~FileAttributes.ReadOnly;
                }
                serializer.Serialize(stream, item, ApplicationConfiguration.SerializerNamespaces);
                Byte[] data = stream.ToArray();
                File.WriteAllBytes(info.FullName, data);
            }
        }

        /// <summary>
        /// T needs a public parameterless constructor; Activator.CreateInstance runs it, so any
        /// defaults it sets apply.
        /// </summary>
        public static T LoadDefaultConfiguration<T>()
        {
            return Activator.CreateInstance<T>();
        }
    }
}
