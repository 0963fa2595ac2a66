/*
 * Immutable setting tying a primitive .NET type to an input control's format and resource URL.
 */
using System;

namespace CALRIBEX.LANVARO.Mapping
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
