using System;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Sorter
{
    /// <summary>
    /// A simple model sorter.
    /// </summary>
    public abstract class ModelSorter
    {
        private Dictionary <Type, ClassSorter> _sorters = new Dictionary<Type, ClassSorter>();
        private ClassOrder _classOrder = new ClassOrder();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALRIBEX.ASF.Sorter.ModelSorter"/> class.
        /// </summary>
        public ModelSorter()
        {
            // Sort is virtual and runs from the base constructor, before any field initializer or
            // constructor body of a derived class; an override must not depend on state set there.
            Sort();
        }

        /// <summary>
        /// Gets the index of properties.
        /// </summary>
        /// <returns>The index.</returns>
        /// <param name="type">Type.</param>
        /// <param name="name">Name.</param>
        public int GetIndex(Type type, string name)
        {
            if (!_sorters.ContainsKey(type))
            {
                // A type with no sorter gets int.MaxValue, the same value as an unlisted property,
                // so its properties keep no set order.
                return int.MaxValue;
            }
            return _sorters[type].GetIndex(name);
        }

        /// <summary>
        /// Gets the index of a class.
        /// </summary>
        /// <returns>The index.</returns>
        /// <param name="type">Type.</param>
        public int GetIndex(Type type)
        {
            return _classOrder.GetIndex(type);
        }

        /// <summary>
        /// Determines whether the specified type is sorted.
        /// </summary>
        /// <returns><c>true</c> if the specified type is sorted; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public bool IsClassSorted(Type type)
        {
            return _classOrder.IsSorted(type);
        }

        /// <summary>
        /// Determines if a class type is part of the model.
        /// </summary>
        /// <returns><c>true</c> if has type the specified type; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public bool HasType(Type type)
        {
            return _sorters.ContainsKey(type);
        }

        /// <summary>
        /// Determines whether the specified property name is set for the type.
        /// </summary>
        /// <returns><c>true</c> if the specified property name is set; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        /// <param name="name">Property name.</param>
        public bool IsSet(Type type, string name)
        {
            if (!_sorters.ContainsKey(type))
            {
                return false;
            }
            return _sorters[type].IsSet(name);
        }

        /// <summary>
        /// Gets the sorters.
        /// </summary>
        /// <returns>The sorters.</returns>
        public IEnumerable <ClassSorter> GetSorters()
        {
            return _sorters.Values;
        }

        /// <summary>
        /// Sorts the specified instance
        /// </summary>
        protected abstract void Sort();

        /// <summary>
        /// Sets the order.
        /// </summary>
        /// <returns>The order.</returns>
        /// <typeparam name="T">Type to be sorted.</typeparam>
        protected ClassSorter <T> SetOrder <T>()
        {
            // Calling SetOrder again for the same type returns the existing sorter, so further
            // ThenBy calls append to its list rather than replacing it.
            if (!_sorters.ContainsKey(typeof(T)))
            {
                var sorter = new ClassSorter<T>();
                _sorters[typeof(T)] = sorter;
            }
            return _sorters[typeof(T)] as ClassSorter<T>;
        }

        /// <summary>
        /// Sets the order.
        /// </summary>
        /// <returns>The order.</returns>
        protected ClassOrder SetOrder()
        {
            // There is one shared ClassOrder per model sorter; each ThenBy on it adds the next
            // class rank.
            return _classOrder;
        }
    }
}
