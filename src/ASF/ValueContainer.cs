using System.Collections.Generic;
using System.Linq;
using CALRIBEX.ASF.Model;

namespace CALRIBEX.ASF
{
    /// <summary>
    /// A simple container of named string values
    /// </summary>
    public class ValueContainer : IValueContainer
    {
        Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// One shared instance, and SetValue is not blocked on it, so values written here are seen
        /// by every user of Empty.
        /// </summary>
        public static readonly ValueContainer Empty = new ValueContainer();

        /// <summary>
        /// Gets a value from its name as a string
        /// </summary>
        public string GetValue(string name)
        {
            // A missing name gives null, the same as a name stored with a null value.
            return _values.ContainsKey(name) ? _values[name] : null;
        }

        /// <summary>
        /// Determines a value by its name, returning it as the type you request
        /// </summary>
        public T GetValue<T>(string name)
        {
            string value = GetValue(name);
            // Missing, null and empty values all give default(T), for example 0 for int, without
            // calling the converter.
            if (string.IsNullOrEmpty(value)) return default(T);

            return (T)ValueConverter.FromStringValue(typeof(T), value);
        }

        public void SetValue(string name, string value)
        {
            // Adds a new name or overwrites an existing one, so a repeated name never throws.
            if (_values.ContainsKey(name))
                _values[name] = value;
            else
                _values.Add(name, value);
        }
    }
}
