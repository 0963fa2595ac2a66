using System;
using System.Linq;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Workflow;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Runs every registered boot script once at startup.
    /// </summary>
    public class BootScriptInitializer : IApplicationInitializer
    {
        public void Initialize()
        {
            foreach (var type in Application.Current.Mapping.Application.BootScripts)
            {
                // Registered types that do not implement IPackage are skipped without error.
                var script = Activator.CreateInstance(type) as IPackage;
                if (script != null)
                {
                    script.Apply();
                }
            }

            //Flush require when we made changes, in this case no direct calls where made to the model entitystrore classes so a flush is required.
            if (Application.Current.Mapping.Application.BootScripts.Count() > 0)
            {
                // Scripts change the model without calling the entity store, so a flush is needed
                // to persist their changes.
                EntityStore.Flush();
            }
        }
    }
}
