/*
 * Per-run variables: mail server, connection string, and a list recording each package's enabled
 * flag and last run time. Entries are matched by the package type's FullName with case-sensitive
 * equality, and the first match wins if a name is listed twice.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Config.Attribute;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// XmlRoot makes the serialized root element "variables".
    /// </summary>
    [XmlRoot("variables"), ConfigurationRoot("variables")]
    public class LANVAROVariableConfiguration
    {
        public LANVAROVariableConfiguration()
        {
            MailServer = new MailServerConfiguration();
            Packages = new List<PackageRunInformation>();
        }

        public MailServerConfiguration MailServer { get; set; }

        public string ConnectionString { get; set; }

        public List<PackageRunInformation> Packages { get; set; }

        /// <summary>
        /// A missing list or a missing entry gives null. An entry read without a stored time gives
        /// default(DateTime), not null, since LastRunTime is not nullable.
        /// </summary>
        public DateTime? GetLastRunTime(Type type)
        {
            if (Packages == null)
                return null;
            var name = type.FullName;
            var package = Packages.Where(i => i.Name == name).FirstOrDefault();
            if (package == null)
                return null;
            return package.LastRunTime;
        }

        /// <summary>
        /// Packages count as enabled unless an entry for them has Enabled set to false; a missing
        /// list or entry gives true.
        /// </summary>
        public bool IsEnabled(Type type)
        {
            if (Packages == null)
                return true;
            var name = type.FullName;
            var package = Packages.Where(i => i.Name == name).FirstOrDefault();
            if (package == null)
                return true;

            return package.Enabled;
        }

        /// <summary>
        /// Creates the list and the entry on demand. A new entry starts enabled, so recording a run
        /// never disables a package. An existing entry keeps its Enabled value and only gets a new
        /// time.
        /// </summary>
        public void UpdateLastRunTime(Type type, DateTime lastRunTime)
        {
            var name = type.FullName;
            if (Packages == null)
                Packages = new List<PackageRunInformation>();
            var package = Packages.Where(i => i.Name == name).FirstOrDefault();
            if (package == null)
            {
                package = new PackageRunInformation();
                package.Enabled = true;
                Packages.Add(package);
            }
            package.Name = name;
            package.LastRunTime = lastRunTime;
        }

        public class PackageRunInformation
        {
            public string Name { get; set; }
            public bool Enabled { get; set; }
            public DateTime LastRunTime { get; set; }
        }
    }
}
