/*
 * Abstract base for policy mappings; its constructors only pass the mapped type to Mapping.
 */
using Newtonsoft.Json;
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public abstract class PolicyMapping : Mapping
    {
        protected PolicyMapping()
        {
        }

        internal PolicyMapping(Type typeInformation) : base(typeInformation)
        {
        }
    }
}
