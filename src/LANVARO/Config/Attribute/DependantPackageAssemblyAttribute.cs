/*
 * Assembly-level, repeatable attribute that names a package assembly and loads it as soon as the
 * attribute is constructed.
 */
using System;
using CALRIBEX.LANVARO.Diagnostics;

namespace CALRIBEX.LANVARO.Config.Attribute
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependantPackageAssemblyAttribute : ConfigurationAssemblyAttribute
    {
        public DependantPackageAssemblyAttribute(string assemblyName)
        {
            AssemblyName = assemblyName;
            try
            {
                _assembly = System.Reflection.Assembly.Load(assemblyName);
            }
            catch (Exception ex)
            {
                // A failed load only logs a warning and leaves Assembly null, so readers must
                // check for null.
                this.TraceWarning(ex.Message);
            }
        }
        private System.Reflection.Assembly _assembly;

        public System.Reflection.Assembly Assembly
        {
            get
            {
                return _assembly;
            }
        }

        public string AssemblyName { get; private set; }

    }
}
