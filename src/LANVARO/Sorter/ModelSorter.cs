/*
 * Base for sorters that declare their order in Sort: SetOrder<T> builds per-type property order
 * and SetOrder() returns the class order. ClassComparer then reads indexes from it, with
 * int.MaxValue for anything undeclared.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Sorter {
	public abstract class ModelSorter {

		Dictionary<Type, ClassSorter> _sorters = new Dictionary<Type, ClassSorter>();

		ClassOrder _classOrder = new ClassOrder();

		public ModelSorter() {

			// Sort runs inside the base constructor, before a subclass constructor body has run.
			Sort();

		}

		protected abstract void Sort();

		public int GetIndex(Type type, string name) {

			if (!_sorters.ContainsKey(type))
				return int.MaxValue;

			return _sorters[type].GetIndex(name);

		}

		public int GetIndex(Type type) {

			return _classOrder.GetIndex(type);

		}

		public bool IsClassSorted(Type type) {

			return _classOrder.IsSorted(type);

		}

		public bool HasType(Type type) {
			return _sorters.ContainsKey(type);
		}

		public bool IsSet(Type type, string name) {

			if (!_sorters.ContainsKey(type))
				return false;

			return _sorters[type].IsSet(name);

		}

		public IEnumerable<ClassSorter> GetSorters() {

			return _sorters.Values;

		}

		protected ClassSorter<T> SetOrder<T>() {

			// Calling SetOrder<T> again returns the same sorter, so later ThenBy calls append to
			// the existing order.
			if (!_sorters.ContainsKey(typeof(T))) {

				ClassSorter<T> classSorter = new ClassSorter<T>();

				_sorters[typeof(T)] = classSorter;

			}

			return _sorters[typeof(T)] as ClassSorter<T>;

		}

		protected ClassOrder SetOrder() {
			return _classOrder;
		}

	}

}
