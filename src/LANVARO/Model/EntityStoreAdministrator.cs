/*
 * Sets up a new installation. It first points the adapter factory at the connection string and
 * writes that string into the saved configuration. It then creates and saves a full-access user,
 * applies setup packages, and finally flushes the entity store. Packages from the mapping's
 * ImplementScripts list run only when executeScripts is true. Packages named by
 * ImplementScriptAttribute on model assemblies run in every case. Update only forwards to the
 * adapter factory.
 */
using CALRIBEX.LANVARO.Adapter;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Workflow;
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model
{
    public static class EntityStoreAdministrator
    {
        public static void Implement(string connectionString, bool executeScripts, string username, string emailAddress)
        {
            AdapterFactory.Implement(connectionString);
            Application.Current.Variables.ConnectionString = connectionString;
            // The configuration is saved before any later step, so it already holds the connection
            // string if user creation or a package throws.
            Application.Current.SaveConfig();

            var user = User.Create(username, emailAddress, "fullaccess", false);
            EntityHelper.Save(user);

            if (executeScripts)
            {
                foreach (var item in Application.Current.Mapping.Application.ImplementScripts)
                {
                    // Activator needs a parameterless constructor. A type that does not implement
                    // IPackage is created and then skipped without error.
                    var package = Activator.CreateInstance(item) as IPackage;
                    if (package != null)
                    {
                        package.Apply();
                    }
                }
            }

            // These packages are not gated by executeScripts; they run after the mapping's list,
            // assembly by assembly.
            foreach (var assembly in Application.Current.Mapping.Assembly.ModelAssemblies)
            {
                var attributes = ReflectionHelper.GetCustomAttributes<ImplementScriptAttribute>(assembly, false);
                foreach (var attribute in attributes)
                {
                    var package = Activator.CreateInstance(attribute.Type) as IPackage;
                    if (package != null)
                    {
                        package.Apply();
                    }
                }
            }

            // The flush comes last, after the user save and after every package has been applied.
            EntityStore.Flush();
        }

        public static void Update()
        {
            AdapterFactory.Update();
        }
    }
}
