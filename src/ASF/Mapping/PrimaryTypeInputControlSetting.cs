/*
 * Holds an input control setting for a runtime Type, together with its format and resource URL,
 * all fixed once by the constructor.
 */
using System;

namespace CALRIBEX.ASF.Mapping
{
    public class PrimaryTypeInputControlSetting
    {
        public PrimaryTypeInputControlSetting(Type type, string format, string resourceUrl)
        {
            Type = type;
            Format = format;
            ResourceUrl = resourceUrl;
        }

        public string ResourceUrl { get; private set; }
        public Type Type { get; private set; }
        public string Format { get; private set; }
        
    }
}
