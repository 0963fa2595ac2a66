using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CALRIBEX.ASF.Sorter
{
    /// <summary>
    /// A simple names class sorter.
    /// </summary>
    public abstract class ClassSorter
    {
        /// <summary>
        /// Names are not checked for duplicates when added; GetDuplicateItems reports them, and
        /// GetIndex uses the first occurrence.
        /// </summary>
        private List<string> _sort = new List<string>();

        /// <summary>
        /// Gets the index for a specific property.
        /// </summary>
        /// <returns>The index.</returns>
        /// <param name="propertyName">Property name.</param>
        public int GetIndex(string propertyName)
        {
            var index = _sort.IndexOf(propertyName);
            if (index == -1)
            {
                // Names not listed get int.MaxValue so they sort after all listed properties.
                return int.MaxValue;
            }
            return index;
        }

        /// <summary>
        /// Gets the duplicate names.
        /// </summary>
        /// <returns>The duplicate names.</returns>
        public IEnumerable<string> GetDuplicateItems()
        {
            // For the names a, b, a, a this returns only a: each group drops its first entry and
            // the rest are made distinct.
            return _sort
                .GroupBy(s => s)
                .SelectMany(grp=>grp.Skip(1))
                .Distinct();
        }

        /// <summary>
        /// Then the name by.
        /// </summary>
        /// <returns>The by.</returns>
        /// <param name="propertyName">Property name.</param>
        protected virtual ClassSorter ThenBy(string propertyName)
        {
            _sort.Add(propertyName);

            return this;
        }

        /// <summary>
        /// Determines whether the specified propertyName is set.
        /// </summary>
        /// <returns><c>true</c> if the specified propertyName is set; otherwise, <c>false</c>.</returns>
        /// <param name="propertyName">Property name.</param>
        public bool IsSet(string propertyName)
        {
            return _sort.Contains(propertyName);
        }

        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        public abstract Type EntityType { get;  }
    }

    /// <summary>
    /// A strongly typed implementation of the ClassSorter.
    /// </summary>
    /// <typeparam name="T">Generic type.</typeparam>
    public class ClassSorter<T> : ClassSorter
    {
        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        public override Type EntityType
        {
            get
            {
                return typeof(T);
            }
        }

        /// <summary>
        /// Then by the specified path.
        /// </summary>
        /// <returns>The by.</returns>
        /// <param name="path">Path.</param>
        public virtual ClassSorter<T> ThenBy(Expression<Func<T, object>> path)
        {
            // The expression is reduced to a name via GetPath, so i => i.UserName is stored under
            // the same string that GetIndex looks up.
            var name = path.GetPath();
            ThenBy(name);
            return this;
        }
    }
}
