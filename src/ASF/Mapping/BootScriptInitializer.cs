/*
 * Runs the application's registered boot scripts once at start-up. Each type is instantiated, and
 * those that are IPackage have Apply called. Afterwards the entity store is flushed once.
 */
using System;
using System.Linq;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Workflow;

namespace CALRIBEX.ASF.Mapping
{
    public class BootScriptInitializer :
        IApplicationInitializer
    {
        public void Initialize()
        {            
            foreach (var bootType in Application.Current.Mapping.Application.BootScripts)
            {
                // Types that do not implement IPackage are skipped without error.
                if (Activator.CreateInstance(bootType) is IPackage boot)
                {
                    boot.Apply();
                }
            }

            // The flush runs whenever boot script types exist, even if none of them was an
            // IPackage.
            if (Application.Current.Mapping.Application.BootScripts.Count() > 0)
                EntityStore.Flush();
        }
    }
}
