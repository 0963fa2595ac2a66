using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.ASF.Sorter
{
    /// <summary>
    /// A simple assembly sorter.
    /// </summary>
    public class AssemblySorter: IComparer<Assembly>
    {
        /// <summary>
        /// A default instance of AssemblySorter.
        /// </summary>
        public static readonly AssemblySorter Default = new AssemblySorter();
        /// <summary>
        /// Compares the specified x and y.
        /// </summary>
        /// <returns>The compare.</returns>
        /// <param name="x">The first assembly.</param>
        /// <param name="y">The second assembly.</param>
        public int Compare(Assembly x, Assembly y)
        {
            // If x references y, x sorts after y so that referenced assemblies come first, and
            // before y if y references x; otherwise full names decide.
            if (x.GetReferencedAssemblies().Where(i=>i.FullName == y.FullName).Count() > 0)
            {
                return 1;
            }
            if (y.GetReferencedAssemblies().Where(i=>i.FullName == x.FullName).Count() > 0)
            {
                return -1;
            }
            // Ordinal of culture-sensitive comparison of full names; two unrelated assemblies with
            // equal names compare as 0.
            return string.Compare(x.FullName, y.FullName);
        }
    }
}
