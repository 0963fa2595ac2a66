/*
 * Holds a single Type, with no XML mapping attributes of its own.
 */
using System;

namespace CALRIBEX.ASF.Config
{
    public class EndpointConfiguration
    {
        public Type Type { get; set; }
    }
}
