/*
 * Records the property changes made by one update as a list of Operation entries, each with old
 * and new values, and answers queries about them by property name. IsChanged accepts a plain name,
 * a dotted path, or a lambda converted to a path. For a dotted path it compares the nested values
 * found under the first segment's old and new objects. Empty is a shared instance whose Changes
 * stays null. IsChanged treats that as no change, while the getters need Changes to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model
{
    public class UpdateChangeContext
    {
        /// <summary>
        /// Changes is never assigned here, so it is null on this shared instance.
        /// </summary>
        public static readonly UpdateChangeContext Empty = new UpdateChangeContext();

        public class Operation
        {
            public object NewValue { get; set; }

            public object OldValue { get; set; }

            public string PropertyName { get; set; }

            public List<NavigatableItem> Mappings { get; set; }

            public ValueItem Mapping { get; set; }
        }

        public bool IsChanged<T>(Expression<Func<T, object>> path)
        {
            // The lambda is reduced to its property path string, which may be dotted, and handled
            // by the string overload.
            var pathValue = path.GetPath();
            return IsChanged(pathValue);
        }

        public bool IsChanged(string propertyName)
        {
            if (this.Changes == null)
            {
                return false;
            }
            // For "Address.City", the first segment "Address" selects the change record and "City"
            // becomes the path read from its old and new Address objects. If both City values are
            // equal, the result is false even though Address itself was replaced.
            if (propertyName.Contains("."))
            {
                var parts = propertyName.Split('.');
                var firstProperty = parts.First();
                var otherProperties = parts.Skip(1);
                var path = new Path(otherProperties);
                var change = this.Changes.Where(i => i.PropertyName == firstProperty).FirstOrDefault();
                if (change == null)
                {
                    return false;
                }
                var oldValue = ValueRetriever.GetValue(change.OldValue, path);
                var newValue = ValueRetriever.GetValue(change.NewValue, path);
                // object.Equals counts two nulls as equal, so a nested value that is missing on
                // both sides is unchanged.
                return !object.Equals(oldValue, newValue);
            }
            else
            {
                // Any record with the name counts as a change, even when its old and new values
                // are equal.
                return this.Changes.Where(i => i.PropertyName == propertyName).Count() > 0;
            }
        }

        public List<Operation> Changes { get; set; }

        /// <summary>
        /// Only the first record with the name is used. A missing name gives default(TResult), and
        /// a stored value of another type makes the cast throw. Dotted paths are not resolved here.
        /// </summary>
        public TResult GetOldValue<TResult>(string propertyName)
        {
            var item = Changes.Where(i => i.PropertyName == propertyName).FirstOrDefault();
            if (item == null)
            {
                return default(TResult);
            }
            return (TResult)item.OldValue;
        }

        public TResult GetNewValue<TResult>(string propertyName)
        {
            var item = Changes.Where(i => i.PropertyName == propertyName).FirstOrDefault();
            if (item == null)
            {
                return default(TResult);
            }
            return (TResult)item.NewValue;
        }

        /// <summary>
        /// Returns null when no record has the name; a dotted name matches only if a record was
        /// stored under that exact name.
        /// </summary>
        public Operation GetChange(string propertyName)
        {
            return Changes.Where(i => i.PropertyName == propertyName).FirstOrDefault();
        }
    }
}
