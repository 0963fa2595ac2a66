#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// A setting is missing or names something that cannot be used.
    /// </summary>
    public class ConfigurationErrorException : ConfigurationException
    {
        public ConfigurationErrorException()
        {
        }

        public ConfigurationErrorException(string message) : base(message)
        {
        }

        public ConfigurationErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
