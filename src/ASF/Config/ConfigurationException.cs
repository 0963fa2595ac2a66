/*
 * Base exception for configuration errors; its three constructors pass the message and inner
 * exception straight to ASFException.
 */
using System;

namespace CALRIBEX.ASF.Config
{
    public class ConfigurationException : ASFException
    {
        public ConfigurationException() : base()
        {
        }

        public ConfigurationException(String message) : base(message)
        {
        }

        public ConfigurationException(String message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
