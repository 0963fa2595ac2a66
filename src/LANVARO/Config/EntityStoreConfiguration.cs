#region Using Directives

using System;
using System.Net.Mail;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// Settings for the entity store type, caching and debugging.
    /// </summary>
    public class EntityStoreConfiguration
    {
        public EntityStoreConfiguration()
        {
        }

        public bool AutoUpdateDatastore { get; set; }

        public Type Type { get; set; }
        public bool Cache { get; set; }
        public int CacheTimeout { get; set; }
        public bool Debug { get; set; }
    }
}
