/*
 * A string dictionary of named values, with helpers that convert entries to typed values through
 * ValueConverter. A missing entry and an empty string are both treated as "no value".
 */
namespace CALRIBEX.LANVARO.API
{
    using CALRIBEX.LANVARO.Model;
    using System;
    using System.Collections.Generic;

    public static class IValueContainerExtensions
    {
        public static bool HasValue(this IValueContainer valueContainer, string name)
        {
            return !string.IsNullOrEmpty(valueContainer.GetValue(name));
        }

        public static IEnumerable<T> GetValueCollection<T>(this IValueContainer sender, string name)
        {
            string value = sender.GetValue(name);
            List<T> list = new List<T>();
            if (!string.IsNullOrEmpty(value))
            {

                // Values are split on commas and are not trimmed. For example, "1, 2" passes "1"
                // and " 2" to the converter, and a missing or empty value gives an empty list.
                string[] stringValues = value.Split(new char[] { ',' });
                foreach (string strValue in stringValues)
                {
                    T resultValue = (T)ValueConverter.FromStringValue(typeof(T), strValue);

                    list.Add(resultValue);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Names are matched with the dictionary's default case-sensitive string comparison.
    /// </summary>
    public class ValueContainer : IValueContainer
    {
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// A single shared instance, so a value set on it is seen by every caller that uses Empty.
        /// </summary>
        public static readonly ValueContainer Empty = new ValueContainer();

        public string GetValue(string name)
        {
            if (this._values.ContainsKey(name))
            {
                return this._values[name];
            }
            else
            {
                return null;
            }
        }

        public T GetValue<T>(string name)
        {
            string stringValue = this.GetValue(name);
            if (string.IsNullOrEmpty(stringValue))
            {
                // Missing and empty values both return default(T). For example, GetValue<int> on
                // an absent name gives 0.
                return default(T);
            }
            return (T)ValueConverter.FromStringValue(typeof(T), stringValue);
        }

        public void SetValue(string name, string value)
        {
            // Setting an existing name overwrites its value. Duplicate names never add a second
            // entry.
            if (this._values.ContainsKey(name))
            {
                this._values[name] = value;
            }
            else
            {
                this._values.Add(name, value);
            }
        }
    }
}
