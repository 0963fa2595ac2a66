/*
 * Configuration error derived from LANVAROException; each constructor passes its message and inner
 * exception to the base class.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class ConfigurationException : LANVAROException
    {
        public ConfigurationException()
        {
        }

        public ConfigurationException(string message) : base(message)
        {
        }

        public ConfigurationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
