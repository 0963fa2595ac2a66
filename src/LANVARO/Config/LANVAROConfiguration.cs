/*
 * Root settings object grouping the environment, logging, entity store, security and API sections.
 * The constructor fills every section with a new default instance, so none is null unless a caller
 * later assigns null.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class LANVAROConfiguration
    {
        public LANVAROConfiguration()
        {
            Environment = new EnvironmentConfiguration();
            Logging = new LoggingConfiguration();
            EntityStore = new EntityStoreConfiguration();
            Security = new SecurityConfiguration();
            API = new APIConfiguration();
        }

        public EnvironmentConfiguration Environment { get; set; }
        public EntityStoreConfiguration EntityStore { get; set; }
        public SecurityConfiguration Security { get; set; }
        public APIConfiguration API { get; set; }

        public LoggingConfiguration Logging { get; set; }
    }
}
