/*
 * Mapping-layer exception with the three usual constructors, each passing its arguments unchanged
 * to MappingException.
 */
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public class ModuleNotFoundException : MappingException
    {
        public ModuleNotFoundException() : base()
        {
        }

        public ModuleNotFoundException(string message) : base(message)
        {
        }

        public ModuleNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
