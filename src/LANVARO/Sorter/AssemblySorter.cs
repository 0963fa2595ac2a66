/*
 * Orders assemblies so a directly referenced assembly comes before the one referencing it: 1 when
 * x references y, -1 for the reverse, otherwise a culture-sensitive comparison of full names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Sorter {
	public class AssemblySorter : IComparer<Assembly> {

		public static readonly AssemblySorter Default = new AssemblySorter();

		public int Compare(Assembly x, Assembly y) {

			if (x.GetReferencedAssemblies().Where(i => i.FullName == y.FullName).Count() > 0)
				return 1;

			if (y.GetReferencedAssemblies().Where(i => i.FullName == x.FullName).Count() > 0)
				return -1;

			return string.Compare(x.FullName, y.FullName);

		}

	}
}
