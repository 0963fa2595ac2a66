using System;
using System.Collections.Generic;
using CALRIBEX.ASF.Model;

namespace CALRIBEX.ASF.Sorter
{
    /// <summary>
    /// A simple ClassSorter.
    /// </summary>
    public class ClassOrder
    {
        /// <summary>
        /// The position in this list is the class's rank; the first ThenBy call gets index 0.
        /// </summary>
        private List<Type> _types = new List<Type>();

        /// <summary>
        /// Determines whether the specified type is sorted.
        /// </summary>
        /// <returns><c>true</c> if the specified type is sorted; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public bool IsSorted(Type type)
        {
            return _types.Contains(type);
        }

        /// <summary>
        /// Gets the index for the type; if not found Int32.MaxValue is returned.
        /// </summary>
        /// <returns>The index.</returns>
        /// <param name="type">Type.</param>
        public int GetIndex(Type type)
        {
            if (!_types.Contains(type))
            {
                // Unlisted types get int.MaxValue so they sort after every listed type.
                return int.MaxValue;
            }
            return _types.IndexOf(type);
        }

        /// <summary>
        /// Then the index by.
        /// </summary>
        /// <returns>The by.</returns>
        /// <typeparam name="T">Type for which the index will be returned.</typeparam>
        /// <exception cref="ModelSortException">Thrown if the type was already added.</exception>
        public ClassOrder ThenBy <T>()
            where T : IEntity
        {
            var type = typeof(T);

            // Each type may be listed once, since a second entry would give it two ranks.
            if (_types.Contains(type))
            {
                throw new ModelSortException(string.Format("Class '{0}' already added.", type.FullName));
            }
            _types.Add(type);

            return this;
        }
    }
}
