/*
 * Keeps an ordered list of entity types whose positions give class rank.
 */
using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Sorter {
	public class ClassOrder {

		List<Type> _types = new List<Type>();
		public bool IsSorted(Type type) {

			return _types.Contains(type);
		}

		public int GetIndex(Type type) {

			// Unlisted types get int.MaxValue, placing them after every listed type.
			if (!_types.Contains(type))
				return int.MaxValue;

			return _types.IndexOf(type);

		}

		public ClassOrder ThenBy<T>() where T : IEntity {

			Type type = typeof(T);

			// Adding the same type twice throws ModelSortException rather than moving it.
			if (_types.Contains(type))
				throw new ModelSortException(string.Format("Class '{0}' already added.", type.FullName));

			_types.Add(type);

			return this;

		}

	}
}
