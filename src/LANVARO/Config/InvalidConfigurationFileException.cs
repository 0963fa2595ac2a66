/*
 * ConfigurationException that also records, in ConfigurationFile, which configuration file was at
 * fault. The message and the optional inner exception go to the base class.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class InvalidConfigurationFileException : ConfigurationException
    {
        public string ConfigurationFile { get; set; }

        public InvalidConfigurationFileException(string configFile, string message) : base(message)
        {
            ConfigurationFile = configFile;
        }

        public InvalidConfigurationFileException(string configFile, string message, Exception innerException) : base(message, innerException)
        {
            ConfigurationFile = configFile;
        }
    }
}
