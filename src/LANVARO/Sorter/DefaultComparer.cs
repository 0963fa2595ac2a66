/*
 * Fallback ordering: properties and relations by name, classes by inheritance depth then name.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Sorter {
	public class DefaultComparer : IClassComparer {

		public static readonly DefaultComparer Default = new DefaultComparer();

		public int Compare(Property x, Property y) {

			return String.Compare(x.Name, y.Name);

		}

		public int Compare(Relation x, Relation y) {

			return String.Compare(x.Name, y.Name);

		}

		public int Compare(Class x, Class y) {

			int ix = int.MaxValue;
			int iy = int.MaxValue;

			// IEntity types rank by the count ReflectionHelper.AmountOfBaseClasses returns, lowest
			// first; other types keep int.MaxValue and go after.
			if (ReflectionHelper.Inherits<IEntity>(x.ContentType))
				ix = ReflectionHelper.AmountOfBaseClasses(x.ContentType, typeof(IEntity));

			if (ReflectionHelper.Inherits<IEntity>(y.ContentType))
				iy = ReflectionHelper.AmountOfBaseClasses(y.ContentType, typeof(IEntity));

			//  x is ordered before y
			if (ix < iy)
				return -1;

			//  x is ordered after y
			if (ix > iy)
				return 1;

			// Equal ranks, including two non-entity classes, fall back to a culture-sensitive name
			// comparison.
			return String.Compare(x.Name, y.Name);

		}

	}

}
