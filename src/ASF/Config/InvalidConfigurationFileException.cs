/*
 * A configuration error tied to one file; Configuration.LoadFromFile throws it with the file's
 * short name, not its full path, alongside the cause.
 */
using System;

namespace CALRIBEX.ASF.Config
{
    public class InvalidConfigurationFileException : ConfigurationException
    {
        public string ConfigurationFile { get; set; }

        public InvalidConfigurationFileException(String configFile, String message) : base(message)
        {
            this.ConfigurationFile = configFile;
        }

        public InvalidConfigurationFileException(String configFile, String message, Exception innerException) : base(message, innerException)
        {
            this.ConfigurationFile = configFile;
        }
    }
}
