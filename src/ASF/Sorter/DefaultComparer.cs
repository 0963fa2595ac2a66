using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Model;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Sorter
{
    /// <summary>
    /// A default comparer class.
    /// </summary>
    public class DefaultComparer : IClassComparer,
                                   IComparer<Property>,
                                   IComparer<Relation>,
                                   IComparer<Class>
    {
        /// <summary>
        /// Default instance for a ClassComparer.
        /// </summary>
        public static readonly DefaultComparer Default = new DefaultComparer();
        /// <summary>
        /// Compare the specified x and y.
        /// </summary>
        /// <returns>The compare.</returns>
        /// <param name="x">The first property.</param>
        /// <param name="y">The second property.</param>
        public int Compare(Property x, Property y)
        {
            // Properties are ordered by name alone; a null name sorts before any other name.
            return string.Compare(x.Name, y.Name);
        }

        /// <summary>
        /// Compare the specified x and y.
        /// </summary>
        /// <returns>The compare.</returns>
        /// <param name="x">The first relation.</param>
        /// <param name="y">The second relation.</param>
        public int Compare(Relation x, Relation y)
        {
            return string.Compare(x.Name, y.Name);
        }

        /// <summary>
        /// Compare the specified x and y.
        /// </summary>
        /// <returns>The compare.</returns>
        /// <param name="x">The first class.</param>
        /// <param name="y">The second class.</param>
        public int Compare(Class x, Class y)
        {
            // Classes that are not entities start at int.MaxValue, so they sort after every entity
            // class.
            int valX = int.MaxValue,
                valY = int.MaxValue;
            if (x.ContentType.Inherits<IEntity>())
            {
                // Fewer base classes between the type and IEntity gives a smaller value, so base
                // entity classes sort before the classes derived from them.
                valX = x.ContentType.AmountOfBaseClasses(typeof(IEntity));
            }
            if (y.ContentType.Inherits<IEntity>())
            {
                valY = y.ContentType.AmountOfBaseClasses(typeof(IEntity));
            }
            if (valX < valY)
            {
                return -1;
            }
            if (valX > valY)
            {
                return 1;
            }

            // Equal depth falls back to the class name, so classes at the same level are ordered
            // alphabetically.
            return string.Compare(x.Name, y.Name);
        }
    }
}
