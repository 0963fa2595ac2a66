/*
 * Records an ordered list of property names per entity type; the generic ThenBy takes a lambda and
 * stores the path string GetPath derives from it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using CALRIBEX.LANVARO.Model;
using System.Linq;

namespace CALRIBEX.LANVARO.Sorter {
	public class ClassSorter<T> : ClassSorter {

		public override Type EntityType {
			get { return typeof(T); }
		}

		public virtual ClassSorter<T> ThenBy(Expression<Func<T, object>> path) {

			string name = LinqModelExtensions.GetPath(path);

			ThenBy(name);

			return this;

		}

	}

	public abstract class ClassSorter {

		List<string> _sort = new List<string>();

		/// <summary>
		/// With repeated names the first position wins, e.g. ["A","B","A"] gives A index 0.
		/// </summary>
		public int GetIndex(string propertyName) {

			//  Find property name index

			int index = _sort.IndexOf(propertyName);

			//  return 'max' value when nont found

			if (index == -1)
				return int.MaxValue;

			return index;
		}

		public abstract Type EntityType { get; }

		/// <summary>
		/// ThenBy accepts repeats, so this reports them: ["A","B","A","A"] groups to A three times
		/// and B once, skipping one per group leaves A,A, and Distinct gives A.
		/// </summary>
		public IEnumerable<string> GetDuplicateItems() {

			return _sort

				.GroupBy(s => s)
				.SelectMany(grp => grp.Skip(1))
				.Distinct();

		}

		protected virtual ClassSorter ThenBy(string propertyName) {

			_sort.Add(propertyName);

			return this;
		}

		public bool IsSet(string propertyName) {
			return _sort.Contains(propertyName);
		}

	}

}
