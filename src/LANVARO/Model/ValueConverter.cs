/*
 * Converts values in both directions for the web services layer. ToSerializationValue turns typed
 * values into strings; FromValue turns loosely typed incoming values into a target type and hands
 * strings to FromStringValue; FromDictionary builds a whole object from a dictionary through its
 * mapping. Numbers use the invariant culture, dates are normalised to UTC, and entity references
 * travel as GUIDs that are resolved through EntityStore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Drawing;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Used for converting values for the web services layer.
    /// </summary>
    public class ValueConverter
    {
        /// <summary>
        /// Converts the value to a web value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ToSerializationValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            // Collections serialize as their item count only; a list of three items becomes "3".
            if (value.GetType().IsCollection())
            {
                return ((IEnumerable)value).AsQueryable().Count().ToString();
            }

            if (value is Color)
            {
                var color = (Color)value;
                if (color == Color.Empty)
                {
                    return null;
                }
                else
                {
                    return System.Drawing.ColorTranslator.ToHtml(color);
                }
            }

            if (value is CultureInfo)
            {
                var culture = (CultureInfo)value;
                if (culture == null)
                {
                    return null;
                }
                else
                {
                    return culture.Name;
                }
            }

            // Booleans become "TRUE" or "FALSE".
            if (value is bool)
            {
                return value.ToString().ToUpper();
            }

            if (value is decimal)
            {
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }

            if (value is float)
            {
                return ((float)value).ToString(CultureInfo.InvariantCulture);
            }

            if (value is double)
            {
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            }

            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                // Dates earlier than 1 January 1753, DateTime.MinValue among them, serialize as
                // null.
                if (dateTime < new DateTime(1753, 1, 1))
                {
                    return null;

                }

                return dateTime.ToString(CultureInfo.InvariantCulture);
            }

            if (value is Type)
            {
                return MappingStore.GetPath((Type)value).ToString();
            }

            return value.ToString();
        }

        /// <summary>
        /// Only mapped properties whose key is present and whose value is non-null are set; all
        /// others keep the new instance's defaults. Each value is first turned into a string, so
        /// FromValue hands it on to FromStringValue.
        /// </summary>
        public static object FromDictionary(Type type, IDictionary<string, object> items)
        {
            var mapping = type.GetMapping();

            var newItem = Activator.CreateInstance(type);

            foreach (var propertyDescription in mapping.Properties)
            {
                if (items.ContainsKey(propertyDescription.Name))
                {
                    var propertyValue = items[propertyDescription.Name];
                    if (propertyValue != null)
                    {
                        var value = ValueConverter.FromValue(propertyDescription.Type, propertyValue.ToString());
                        mapping.SetValue(newItem, new Path(propertyDescription.Name), value);
                    }
                }
            }

            return newItem;
        }

        /// <summary>
        /// The steps run in this order: unwrap Nullable; null stays null; an entity already of the
        /// target type is returned as is; DateTime values are made UTC; an exact type match is
        /// returned; sets and lists are rebuilt; strings are parsed; enums are parsed ignoring
        /// case; anything else goes through Convert.ChangeType. Example: target int? with the
        /// string "12" unwraps to int and is parsed by FromStringValue into 12.
        /// </summary>
        public static object FromValue(Type originalType, object value)
        {
            Type type;
            if (originalType.IsGenericType && originalType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = Nullable.GetUnderlyingType(originalType);

            }
            else
            {
                type = originalType;
            }

            if (value == null)
            {
                return null;
            }

            if (originalType.Inherits<IEntity>() && value.GetType().Inherits(originalType))
            {
                return value;
            }

            if (type == typeof(DateTime) && value is DateTime)
            {
                var date = (DateTime)value;
                // Local and Unspecified dates are both shifted with ToUniversalTime; values
                // already in UTC pass through unchanged.
                if (date.Kind != DateTimeKind.Utc)
                {
                    return date.ToUniversalTime();
                }

                return date;
            }

            if (value.GetType() == type)
            {
                return value;
            }

            if (originalType.IsSet())
            {
                var genericType = originalType.GetGenericArguments().First();
                var setType = typeof(HashSet<>).MakeGenericType(genericType);
                var newSet = Activator.CreateInstance(setType);
                var addMethod = setType.GetMethod("Add", new Type[] { genericType });

                foreach (var item in value as IEnumerable)
                {
                    object originalItem = item;
                    // Items of another type are converted through their string form. Example: a
                    // long 7 bound for a List of int becomes "7" and then 7. Items that convert to
                    // null are dropped.
                    if (genericType != item.GetType())
                    {
                        originalItem = ValueConverter.FromStringValue(genericType, item.ToString());
                    }

                    if (originalItem != null)
                    {
                        addMethod.Invoke(newSet, new object[] { originalItem });
                    }
                }

                return newSet;
            }

            if (originalType.IsList())
            {
                var genericType = originalType.GetGenericArguments().First();
                var listType = typeof(List<>).MakeGenericType(genericType);
                var newList = Activator.CreateInstance(listType);
                var addMethod = listType.GetMethod("Add", new Type[] { genericType });

                foreach (var item in value as IEnumerable)
                {
                    object originalItem = item;
                    if (genericType != item.GetType())
                    {
                        originalItem = ValueConverter.FromStringValue(genericType, item.ToString());
                    }

                    if (originalItem != null)
                    {
                        addMethod.Invoke(newList, new object[] { originalItem });
                    }
                }

                return newList;
            }

            if (value.GetType() == typeof(string))
            {
                return ValueConverter.FromStringValue(type, value.ToString());
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, value.ToString(), true);
            }


            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Converts a web value to a value
        /// </summary>
        /// <param name="type">the original, target type</param>
        /// <param name="value">web value retrieved from the web client</param>
        /// <returns>if type is IEntity: Entity instance; if type is other structure: string</returns>
        public static Object FromStringValue(Type type, string value)
        {

            // Only absolute http or https URLs are turned into an image; any other string falls
            // through to the checks below.
            if (type == typeof(EntityImage))
            {
                if (Uri.TryCreate(value, UriKind.Absolute, out var uriResult)
                    && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
                {
                    return EntityImage.GetFromUrl(value);
                }
            }

            // A null or empty string for a value type yields that type's default, for example 0
            // for int or Guid.Empty for Guid.
            if (type.IsValueType && string.IsNullOrEmpty(value))
            {
                return Activator.CreateInstance(type);
            }

            // A GUID string loads the entity if it exists, and a missing entity or
            // ObjectNotFoundException gives null. Any other text is used as a quick search, and
            // its first match is returned, or null if there is none.
            if (type.Inherits<IEntity>())
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                var guid = Guid.Empty;

                if (Guid.TryParse(value, out guid))
                {
                    try
                    {
                        if (EntityStore.Exists(guid))
                        {
                            return EntityStore.Load(guid);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (ObjectNotFoundException)
                    {
                        return null;
                    }
                }
                else
                {
                    var list = EntityStore.Query(type).QuickSearch(value).Take(1).ToArrayList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            if (type == typeof(ContentPointer))
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                return ContentPointer.Parse(value);
            }

            if (type == typeof(Path))
            {
                return new Path(value);
            }


            // Invariant parsing means "1.5" is read the same way whatever the server culture.
            if (type == typeof(decimal))
            {
                return decimal.Parse(value, CultureInfo.InvariantCulture);
            }

            if (type == typeof(float))
            {
                return float.Parse(value, CultureInfo.InvariantCulture);
            }

            if (type == typeof(double))
            {
                return double.Parse(value, CultureInfo.InvariantCulture);
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, value.ToString(), true);
            }

            // A collection cannot be built from a single string, so this throws with the value as
            // its message.
            if (type.IsCollection())
            {
                throw new NotImplementedException(value);
            }

            if (type == typeof(byte[]))
            {
                return Convert.FromBase64String(value);
            }

            if (type == typeof(byte))
            {
                throw new NotImplementedException();
            }

            if (type == typeof(Guid))
            {
                return Guid.Parse(value);
            }

            // The text is parsed with the invariant culture and stamped as UTC without shifting
            // the clock time.
            if (type == typeof(DateTime))
            {
                return DateTime.SpecifyKind(DateTime.Parse(value, CultureInfo.InvariantCulture), DateTimeKind.Utc);
            }

            if (type == typeof(Type))
            {
                return Application.Current.Mapping.Model.GetType(new Path(value));
            }

            if (type == typeof(System.Drawing.Color))
            {
                if (string.IsNullOrEmpty(value))
                {
                    return Color.Empty;
                }
                else
                {
                    return System.Drawing.ColorTranslator.FromHtml(value);
                }
            }

            if (type == typeof(CultureInfo))
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }
                else
                {
                    return new CultureInfo(value);
                }
            }

            // Remaining types, such as int or bool, go through Convert.ChangeType against the type
            // returned by GetCorrectType.
            return Convert.ChangeType(value, type.GetCorrectType());
        }
    }
}
