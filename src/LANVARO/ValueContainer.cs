/*
 * String-keyed store of string values with typed reads through ValueConverter. Missing and empty
 * values read as null or default(T). The extensions add a presence check and comma-separated lists
 * for any IValueContainer.
 */
using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO
{
    public class ValueContainer : IValueContainer
    {
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        public static readonly ValueContainer Empty = new ValueContainer();

        public string GetValue(string name)
        {
            if (_values.ContainsKey(name))
                return _values[name];
            return null;
        }
        public T GetValue<T>(string name)
        {
            var value = GetValue(name);

            // Missing and empty both give default(T), for example 0 for int, without calling the
            // converter.
            if (string.IsNullOrEmpty(value))
                return default(T);

            return (T)ValueConverter.FromStringValue(typeof(T), value);
        }

        public void SetValue(string name, string value)
        {
            // Adds or overwrites, so a repeated name keeps its last value.
            if (_values.ContainsKey(name))
                _values[name] =  value;
            else
                _values.Add(name, value);
        }
    }

    public static class IValueContainerExtensions
    {
        public static bool HasValue(this IValueContainer valueContainer, string name)
        {
            // True only for a present, non-empty value.
            return !string.IsNullOrEmpty(valueContainer.GetValue(name));
        }

        public static IEnumerable<T> GetValueCollection<T>(this IValueContainer sender, string name)
        {
            string value = sender.GetValue(name);

            var listValue = new List<T>();

            if (!string.IsNullOrEmpty(value))
            {
                // Pieces are not trimmed. "1,2,3" as int gives 1, 2 and 3, but "a, b" passes " b"
                // with its space, and "a,,b" passes an empty piece to the converter.
                foreach (var s in value.Split(new[] { ',' }))
                {
                    listValue.Add((T)ValueConverter.FromStringValue(typeof(T), s));
                }
            }

            return listValue;
        }
    }
}
