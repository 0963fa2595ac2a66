/*
 * Holds a single Type, with no XML mapping of its own.
 */
using System;

namespace CALRIBEX.LANVARO.Config
{
    public class EndpointConfiguration
    {
        public Type Type { get; set; }
    }
}
