using System;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Sorter {
	/// <summary>
	/// Uses the first registered ModelSorter that covers a type, so registration order decides
	/// which sorter wins.
	/// </summary>
	public class ClassComparer : IClassComparer {

		List<ModelSorter> _sorters;

		public ClassComparer(IEnumerable<ModelSorter> sorters) {

			if (sorters != null)
				_sorters = sorters.ToList();
			else
				_sorters = new List<ModelSorter>();

		}

		ModelSorter GetSorter(Type type) {

			foreach (ModelSorter sorter in _sorters)
				if (sorter.HasType(type))
					return sorter;

			return null;

		}

		ModelSorter GetClassSorter(Type type) {

			foreach (ModelSorter sorter in _sorters)
				if (sorter.IsClassSorted(type))
					return sorter;

			return null;
		}

		ModelSorter GetSorter() {

			return _sorters.FirstOrDefault();

		}

		IEnumerable<ModelSorter> GetSorters() {

			return _sorters;

		}

		internal bool IsDefined(Type type) {

			foreach (ModelSorter sorter in _sorters)
				if (sorter.HasType(type))
					return true;

			return false;

		}

		/// <summary>
		/// Without a sorter, items compare equal. Names missing from the sorter get int.MaxValue,
		/// so they tie with each other.
		/// </summary>
		int Compare(ModelSorter sorter, ValueItem x, ValueItem y) {

			if (sorter == null) {
				return 0;
			}

			int ix = sorter.GetIndex(x.Parent.ContentType, x.Name);
			int iy = sorter.GetIndex(y.Parent.ContentType, y.Name);

			//  x is ordered before y
			if (ix < iy)
				return -1;

			//  x is ordered after y
			if (ix > iy)
				return 1;

			return 0;

		}

		public int Compare(Property x, Property y) {

			// The sorter is chosen from x's parent type only, and y is compared with the same
			// sorter.
			ModelSorter sorter = GetSorter(x.Parent.ContentType);

			return Compare(sorter, x, y);

		}

		public int Compare(Relation x, Relation y) {

			ModelSorter sorter = GetSorter(x.Parent.ContentType);

			return Compare(sorter, x, y);

		}

		public int Compare(Class x, Class y) {

			ModelSorter sorterX = GetClassSorter(x.ContentType);
			ModelSorter sorterY = GetClassSorter(y.ContentType);

			//  x is not defined in a model sorter, so it goes last

			if (sorterX == null && sorterY != null)
				return 1;

			//  y is not defined in a model sorter, so it goes last

			if (sorterX != null && sorterY == null)
				return -1;

			//  Neither model is defined in a model sorter, so just ignore

			if (sorterX == null && sorterY == null)
				return 0;

			int ix = 0;
			int iy = 0;

			// Classes from different sorters order by sorter position in the list. Classes from
			// the same sorter order by their ThenBy position.
			if (sorterX != sorterY) {

				//  both defined, then need to check the sorter index

				ix = _sorters.IndexOf(sorterX);
				iy = _sorters.IndexOf(sorterY);

			}
			else {

				//  both defined by same sorter, can be used index in the class

				ix = sorterX.GetIndex(x.ContentType);
				iy = sorterY.GetIndex(y.ContentType);

			}

			//  x is ordered before y
			if (ix < iy)
				return -1;

			//  x is ordered after y
			if (ix > iy)
				return 1;

			return 0;

		}

	}

}
