using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using Path = CALRIBEX.LANVARO.Path;
namespace System.Reflection
{
    /// <summary>
    /// Static Helper class to deal with the underlying references of the implicit CLI management services provided by .NET.
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Determines if the current method supports async operations
        /// </summary>
        /// <param name="method">The return type</param>
        /// <returns>True if asynchronous</returns>
        public static bool IsAwaitable(this MethodInfo method)
        {
            // Any return type exposing a GetAwaiter method counts, so Task, ValueTask and custom
            // awaitables all match; the check looks only at the name, not at the signature.
            return method.ReturnType.GetMethod("GetAwaiter") != null;
        }
        /// <summary>
        /// Gets the amount of base classes between sender and base type
        /// </summary>
        /// <param name="sender">The type to start from</param>
        /// <param name="baseType">The base class to search</param>
        /// <returns>The amount of hops needed to get the baseType</returns>
        public static int AmountOfBaseClasses(this Type sender, Type baseType)
        {
            // Identical types are zero hops apart; this is tested first so a type never has to
            // inherit from itself.
            if (sender == baseType)
            {
                return 0;
            }
            // From here on the type must derive from or implement baseType; otherwise the walks
            // below would run to the root and give a meaningless count.
            if (!sender.Inherits(baseType))
            {
                throw new Exception(string.Format("Type '{0}' does not inherit base type '{1}'.", sender, baseType));
            }

            // For an interface the count is the number of BaseType steps while the base class
            // still implements it. A class that implements the interface directly gives 0.
            if (baseType.IsInterface)
            {
                int amount = 0;
                var current = sender;
                // The lookup is by FullName, so for a generic interface FullName carries its type
                // arguments and has to match them exactly.
                while (!(current.BaseType == null) && current.BaseType.GetInterface(baseType.FullName) != null)
                {
                    current = current.BaseType;
                    amount++;
                }
                return amount;
            }
            else
            {
                int amount = 0;
                Type current = sender;
                // For a class the count is the number of BaseType steps to reach baseType. For
                // example, C : B : A gives 2 for A.
                while (current != null && current != baseType)
                {
                    current = current.BaseType;
                    amount++;
                }
                return amount;
            }
        }
        /// <summary>
        /// Gets the last modified date of the referenced assembly
        /// </summary>
        /// <param name="sender">An Assembly object</param>
        /// <returns>The last modified date</returns>
        public static DateTime GetLastModifiedDate(this Assembly sender)
        {
            // This is the file system write time of the assembly file, not the build time. An
            // assembly loaded from memory has an empty Location.
            return File.GetLastWriteTime(sender.Location);
        }
        /// <summary>
        /// Gets the inner content type of a collection (or enumerable) object type 
        /// </summary>
        /// <param name="sender">The enumerable type</param>
        /// <returns>The type the enumerable holds</returns>
        public static Type GetContentType(this Type sender)
        {
            // byte[] is handled before IsPrimary, because IsPrimary lists byte[] as primary and
            // would otherwise return the array type itself.
            if (sender == typeof(byte[]))
            {
                return typeof(byte);
            }
            if (sender.IsPrimary())
            {
                // A nullable primary type such as int? gives int; any other primary type is its
                // own content type.
                if (sender.IsGenericType && sender.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    return sender.GetGenericArguments().First();
                }
                else
                {
                    return sender;
                }
            }
            else if (sender.IsEnum)
            {
                return sender;
            }
            else if (sender.IsGenericType)
            {
                if (sender.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    return sender.GetGenericArguments().First();
                }
                // The interfaces are read from the open generic definition, so List<T> is matched
                // through IEnumerable<T> by name and namespace without binding the type arguments.
                var baseDefinition = sender.GetGenericTypeDefinition();
                var target = typeof(IEnumerable<>);
                var result = baseDefinition.GetInterfaces().Where(item => item.Name == target.Name && item.Namespace == target.Namespace).Count();
                if (baseDefinition.IsAssignableFrom(target) || result > 0)
                {
                    Type discovered = sender.GetGenericArguments().First();
                    // A collection of primitives, such as List<int>, gives back the collection
                    // type itself rather than int.
                    if (!discovered.IsPrimitive)
                    {
                        return discovered;
                    }
                }
            }
            return sender;
        }
        /// <summary>
        /// One cached build date per assembly, filled lazily by GetBuildDate.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<Assembly, DateTime> _buildDateCache = new System.Collections.Concurrent.ConcurrentDictionary<Assembly, DateTime>();
        /// <summary>
        /// Resolves the possible nullable type of the requested type
        /// </summary>
        /// <param name="sender">The type to check for nullable contents</param>
        /// <returns>The correct type</returns>
        public static Type GetCorrectType(this Type sender)
        {
            if (sender == null)
            {
                return null;
            }
            else if (sender.IsEnum)
            {
                return sender;
            }
            else if (string.IsNullOrEmpty(sender.FullName))
            {
                return sender;
            }
            else if (sender.FullName.StartsWith("System.Nullable`1[["))
            {
                return Type.GetType(sender.FullName.Replace("System.Nullable`1[[", string.Empty).Replace("]]", string.Empty), true);
            }
            // Any type that implements ICollection<T> gives T. This includes arrays and List<T>,
            // and also Dictionary<K,V>, which gives KeyValuePair<K,V>.
            var listType = sender.GetInterface(typeof(ICollection<>).FullName);
            if (listType != null)
            {
                var items = listType.GetGenericArguments();
                if (items.Length > 0)
                {
                    return items[0];
                }
            }
            return sender;
        }

        /// <summary>
        /// Gets the requested custom attribute reflected from an assembly object
        /// </summary>
        /// <typeparam name="T">The type of the attribute (Must inherit from System.Attribute)</typeparam>
        /// <param name="sender">The assembly to load the attribute from</param>
        /// <param name="inherit">Flag to indicate whether the search should extend on base objects or not</param>
        /// <returns>The attribute</returns>
        public static T GetCustomAttribute<T>(this Assembly sender, bool inherit) where T : Attribute
        {
            Type targetType = typeof(T);
            // Only the first attribute is returned when several are applied; a missing attribute
            // gives null.
            var attribsOfSelectedType = sender.GetCustomAttributes(targetType, inherit);
            if (attribsOfSelectedType.Length < 1)
            {
                return default(T);
            }
            return attribsOfSelectedType.First() as T;
        }

        /// <summary>
        /// Gets a method from it's lambda expression
        /// </summary>
        /// <param name="method">A lambda expression referencing a method</param>
        /// <returns>A reflected MethodInfo object</returns>
        public static MethodInfo GetMethodDefinition(Expression<Action> method)
        {
            // The lambda body must be a method call. For any other body the cast gives null and
            // the next line throws a NullReferenceException.
            var call = method.Body as MethodCallExpression;
            return call.Method;
        }

        /// <summary>
        /// Gets the requested custom attribute in the current defining chain (starting on the interfaces)
        /// </summary>
        /// <typeparam name="T">The requested type of attribute</typeparam>
        /// <param name="sender">The type holding the attribute</param>
        /// <returns>The firstly found attribute in the attribute chain</returns>
        public static T GetCustomAttributeInChain<T>(this MemberInfo sender) where T : Attribute
        {
            if (sender == null)
            {
                return default(T);
            }
            // Attributes on the member itself and on its inherited declarations are checked first;
            // interface declarations are only a fallback.
            T foundAttribute = sender.GetCustomAttribute<T>(true) as T;
            if (foundAttribute != null)
            {
                return foundAttribute;
            }
            if (sender.DeclaringType != null)
            {
                foreach (var i in sender.DeclaringType.GetInterfaces())
                {
                    var members = i.GetMember(sender.Name);
                    if (members != null)
                    {
                        foreach (var member in members)
                        {
                            // The member found on the interface must be the same kind of
                            // reflection object as sender, so a property named like a method is
                            // skipped. The first interface that matches decides the result, even
                            // when that result is null.
                            if (member.GetType() == sender.GetType())
                            {
                                return member.GetCustomAttribute<T>(true) as T;
                            }
                        }
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Gets the requested custom attribute reflected from an assembly object
        /// </summary>
        /// <typeparam name="T">The type of the attribute (Must inherit from System.Attribute)</typeparam>
        /// <param name="sender">The assembly to load the attribute from</param>
        /// <param name="inherit">Flag to indicate whether the search should extend on base objects or not</param>
        /// <returns>The attribute</returns>
        public static IEnumerable<T> GetCustomAttributes<T>(this Assembly sender, bool inherit) where T : Attribute
        {
            List<T> list = new List<T>();
            Type targetType = typeof(T);
            var attribsOfSelectedType = sender.GetCustomAttributes(targetType, inherit);
            foreach (var item in attribsOfSelectedType)
            {
                if (item is T)
                {
                    list.Add((T)item);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the requested custom attribute in the current defining chain (starting on the interfaces)
        /// </summary>
        /// <typeparam name="T">The requested type of attribute</typeparam>
        /// <param name="sender">The type holding the attribute</param>
        /// <returns>The list containing discovered custom attributes in the attribute chain</returns>
        public static IEnumerable<T> GetCustomAttributesInChain<T>(this MemberInfo sender) where T : Attribute
        {
            if (sender == null)
            {
                // A null member gives null here, whereas the single-attribute version gives
                // default(T).
                return null;
            }
            List<T> list = new List<T>();
            var foundAttribute = sender.GetCustomAttributes<T>(true);
            if (foundAttribute != null)
            {
                list.AddRange(foundAttribute);
            }
            // For a type, attributes on every implemented interface are added as well. Attributes
            // applied in both places are not removed, so duplicates can occur.
            if (sender is Type)
            {
                foreach (var i in (sender as Type).GetInterfaces())
                {
                    var interfaceAttributes = i.GetCustomAttributes<T>(true);
                    list.AddRange(interfaceAttributes);
                }
            }
            else if (sender.DeclaringType != null)
            {
                foreach (var i in sender.DeclaringType.GetInterfaces())
                {
                    var members = i.GetMember(sender.Name);
                    if (members != null)
                    {
                        foreach (var member in members)
                        {
                            if (member.GetType() == sender.GetType())
                            {
                                var attrs = member.GetCustomAttributes<T>(true);
                                list.AddRange(attrs);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the requested custom attributes reflected from a ParameterInfo object
        /// </summary>
        /// <typeparam name="T">The type of the attribute (Must inherit from System.Attribute)</typeparam>
        /// <param name="sender">The parameter to load the attributes from</param>
        /// <returns>The list of custom attributes on the parameterinfo</returns>
        public static IEnumerable<T> GetCustomAttributes<T>(this ParameterInfo sender)
        {
            List<T> list = new List<T>();
            Type targetType = typeof(T);
            var attribsOfSelectedType = sender.GetCustomAttributes(targetType, false);
            foreach (var item in attribsOfSelectedType)
            {
                if (item is T)
                {
                    list.Add((T)item);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets a byte[] from a resource path
        /// </summary>
        /// <param name="sender">The assembly containing the embedded resource</param>
        /// <param name="path">The embedded resource path</param>
        /// <returns>The byte array of the embedded resource</returns>
        public static byte[] GetEmbeddedResourceBytes(this Assembly sender, string path)
        {
            using (var stream = sender.GetEmbeddedResource(path))
            {
                if (stream == null)
                {
                    return null;
                }
                // A single Read is assumed to fill the whole buffer. That holds for manifest
                // resource streams, which are in memory, but not for Stream in general.
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }
        /// <summary>
        /// Gets a resource from a assmbly object using a relative path delimited by '\'.
        /// </summary>
        /// <param name="sender">The assmbly that contains the resource.</param>
        /// <param name="path">The resource path.</param>
        /// <returns>The stream of the resource</returns>
        public static Stream GetEmbeddedResource(this Assembly sender, string path)
        {
            if (sender == null || path == null)
            {
                return null;
            }
            string forcedNamespace = null;
            string rootPath = null;
            // ResourceNamespaceAttribute can override the namespace prefix and prepend a root
            // folder. Without it, the simple assembly name is used.
            if (sender.IsDefined<ResourceNamespaceAttribute>(false))
            {
                var att = sender.GetCustomAttribute<ResourceNamespaceAttribute>(false);
                forcedNamespace = att.Name;
                rootPath = att.RootPath;
            }
            if (string.IsNullOrEmpty(forcedNamespace))
            {
                // The text before the first comma of FullName is the simple assembly name.
                forcedNamespace = sender.FullName.Remove(sender.FullName.IndexOf(','));
            }
            if (!string.IsNullOrEmpty(rootPath))
            {
                if (rootPath.EndsWith("\\") || rootPath.EndsWith("/"))
                {
                    path = string.Format("{0}{1}", rootPath, path);
                }
                else
                {
                    path = string.Format("{0}\\{1}", rootPath, path);
                }
            }
            // Manifest resource names use dots as separators. For example, namespace "App" with
            // root "Images" and path "icons/a.png" gives "App.Images.icons.a.png".
            path = path.Replace("/", ".").Replace("\\", ".");
            var fullQualifiedName = string.Format("{0}.{1}", forcedNamespace, path);
            return sender.GetManifestResourceStream(fullQualifiedName);
        }

        /// <summary>
        /// Gets the requested property using Reflection API. It supports explicit implementations.
        /// </summary>
        /// <param name="sender">The type containing the property.</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="returnFirstMatch">If an AmbigutiousMatchException occurs, specify whether to give the first match.</param>
        /// <returns>The propertyinfo object</returns>
        public static PropertyInfo GetProperty(this Type sender, string propertyName, bool returnFirstMatch)
        {
            PropertyInfo property = null;
            try
            {
                // The base types are walked explicitly because a private property declared on a
                // base class is not returned by GetProperty on the derived type.
                for (Type type = sender; type != null && property == null; type = type.BaseType)
                {
                    property = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (property != null)
                    {
                        return property;
                    }
                }
            }
            catch (AmbiguousMatchException)
            {
                foreach (PropertyInfo current in sender.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (current.Name == propertyName)
                    {
                        property = current;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return property;
        }
        /// <summary>
        /// Gets the short name of the assembly as specified in the full name string.
        /// </summary>
        /// <param name="sender">The targeted assembly</param>
        /// <returns>The extracted short name of the assembly</returns>
        public static string GetQuickName(this Assembly sender)
        {
            // The text before the first comma is the simple name, and the text after its last dot
            // is what remains. For example, "A.B.Core, Version=..." gives "Core".
            var fullName = sender.FullName.Remove(sender.FullName.IndexOf(','));
            fullName = fullName.Remove(0, fullName.LastIndexOf('.') + 1);
            return fullName;
        }
        /// <summary>
        /// Generates the fully qualified typename for type assembly qualified name parsing in the active application domain.
        /// Note: this is not the same as AssemblyQualifiedName. For those use the inner object to resolve the value.
        /// </summary>
        /// <param name="sender">The targeted assembly</param>
        /// <returns>The resulting full name</returns>
        public static string GetFullName(this Assembly sender)
        {
            return sender.FullName.Remove(sender.FullName.IndexOf(','));
        }
        /// <summary>
        /// Generates the fully qualified typename for type assembly qualified name parsing in the active application domain.
        /// Note: this is not the same as AssemblyQualifiedName. For those use the inner object to resolve the value.
        /// </summary>
        /// <param name="sender">The targeted type</param>
        /// <returns>The resulting full name</returns>
        public static string GetFullName(this Type sender)
        {
            // Unlike AssemblyQualifiedName, this leaves out version, culture and key. For example,
            // "A.B.Foo, A.B".
            return string.Format("{0}, {1}", sender.FullName, sender.Assembly.GetFullName());
        }
        /// <summary>
        /// Gets the build date of an assembly
        /// </summary>
        /// <param name="sender">The targeted assembly</param>
        /// <returns>The build date</returns>
        public static DateTime GetBuildDate(this Assembly sender)
        {
            // Double-checked locking, so the PE header is read once per assembly. The cache is a
            // ConcurrentDictionary, so reads outside the lock are safe during an add.
            if (!_buildDateCache.ContainsKey(sender))
            {
                lock (_buildDateCache)
                {
                    if (!_buildDateCache.ContainsKey(sender))
                    {
                        _buildDateCache.TryAdd(sender, ReadBuildDate(sender));
                    }
                }
            }
            return _buildDateCache[sender];
        }

        private static DateTime ReadBuildDate(Assembly sender)
        {
            // Offset 60 (0x3C) of the PE file holds the position of the PE header. The linker
            // timestamp sits 8 bytes after that position, in seconds since 1970 UTC.
            const int PeHeaderOffset = 60;
            const int LinkerTimestampOffset = 8;
            var filePath = sender.Location;
            // Only the first 2048 bytes are read, so the PE header has to start early enough for
            // its timestamp to fall within them.
            var bytes = new byte[2048];
            Stream file = null;
            try
            {
                file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                file.Read(bytes, 0, 2048);
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
            int headerPos = BitConverter.ToInt32(bytes, PeHeaderOffset);
            // A timestamp that is not a real time, such as one from a deterministic build, still
            // produces some date here.
            int secondsSince1970 = BitConverter.ToInt32(bytes, headerPos + LinkerTimestampOffset);
            DateTime buildDate = new DateTime(1970, 1, 1, 0, 0, 0);
            buildDate = buildDate.AddSeconds(secondsSince1970);
            // Only whole hours of the local UTC offset are added, so a +5:30 zone adds 5 hours.
            buildDate = buildDate.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(buildDate).Hours);
            return buildDate;
        }
        /// <summary>
        /// Gets the type name. It supports generic types
        /// </summary>
        /// <param name="sender">The generic type</param>
        /// <returns>The generic name</returns>
        public static string GetName(this Type sender)
        {
            if (sender.IsGenericType)
            {
                string argumentTypeString = null;
                foreach (var item in sender.GetGenericArguments())
                {
                    if (argumentTypeString == null)
                    {
                        argumentTypeString = "Of" + item.Name;
                    }
                    else
                    {
                        argumentTypeString = argumentTypeString + "And" + item.Name;
                    }
                }
                // The arity suffix is replaced by the argument names. For example,
                // Dictionary<string,int> gives "DictionaryOfStringAndInt32".
                return sender.Name.Substring(0, sender.Name.IndexOf("`")) + argumentTypeString;
            }
            else
            {
                return sender.Name;
            }
        }
        /// <summary>
        /// Gets the path representing the chain of the type, starting at a possibly 
        /// assigned PersistedStateAttribute or otherwise the type.Name property
        /// </summary>
        /// <param name="sender">The type in question</param>
        /// <returns>The absolute path</returns>
        public static Path GetPath(this Type sender)
        {
            if (sender == null)
            {
                return Path.Empty;
            }
            var asName = sender.Assembly.GetQuickName();
            // A name set on PersistedStateAttribute replaces the type name; an attribute with an
            // empty name falls back to GetName.
            if (sender.IsDefined<PersistedStateAttribute>(true))
            {
                var attr = sender.GetCustomAttribute<PersistedStateAttribute>(true);
                if (string.IsNullOrEmpty(attr.Name))
                {
                    return new Path(asName, sender.GetName());
                }
                else
                {
                    return new Path(asName, attr.Name);
                }
            }
            return new Path(asName, sender.GetName());
        }
        /// <summary>
        /// Gets the version of an object
        /// </summary>
        /// <param name="assembly">The target assembly</param>
        /// <returns>The version of the assembly</returns>
        public static string GetVersionString(this Assembly assembly)
        {
            var informationalVersionAttribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>(false);
            if (informationalVersionAttribute != null)
            {
                return informationalVersionAttribute.InformationalVersion;
            }
            // An informational version is preferred, so the returned text may be free-form rather
            // than in the major.minor.build.revision form.
            return assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Gets the version of an object
        /// </summary>
        /// <param name="assembly">The target assembly</param>
        /// <returns>The version of the assembly</returns>
        public static CALRIBEX.LANVARO.Version GetVersion(this Assembly assembly)
        {
            return CALRIBEX.LANVARO.Version.Parse(assembly.GetVersionString());
        }

        public static object GetValue(this PropertyInfo sender, object instance)
        {
            object value = null;
            try
            {
                value = sender.GetValue(instance, null);
            }
            catch (TargetInvocationException e)
            {
                // The reflection wrapper is removed so callers see the getter's own exception,
                // although that exception's stack trace is reset by the rethrow.
                throw e.InnerException; //hides the reflected exception
            }
            if (sender.PropertyType.IsEnum)
            {
                // Enum values are returned as boxed ints. This unboxing cast throws for an enum
                // whose underlying type is not int.
                return (int)value;
            }
            return value;
        }
        /// <summary>
        /// Determines if the current type inherits the specified base type
        /// </summary>
        /// <param name="sender">The derived type</param>
        /// <param name="baseType">The base type</param>
        /// <returns>True if inherits the base type</returns>
        public static bool Inherits(this Type sender, Type baseType)
        {
            if (sender == baseType)
            {
                return true;
            }
            if (baseType == null)
            {
                return false;
            }
            if (baseType.IsInterface)
            {
                // An open generic interface such as IList<> matches any closed form the type
                // implements; otherwise the interface has to match exactly.
                if (baseType.ContainsGenericParameters)
                {
                    if (baseType.IsGenericType)
                    {
                        return sender.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == baseType).Count() > 0;
                    }
                    else
                    {
                        return sender.GetInterfaces().Where(i => i == baseType).Count() > 0;
                    }
                }
                return sender.GetInterfaces().Where(i => i == baseType).Count() > 0;
            }
            if (sender == baseType)
            {
                return true;
            }
            // For classes this is the usual assignability test, so sender counts as inheriting
            // from baseType when it equals it or derives from it.
            return baseType.IsAssignableFrom(sender);
        }
        /// <summary>
        /// Determines if the current type inherits the specified base type
        /// </summary>
        /// <typeparam name="T">The type to test</typeparam>
        /// <param name="sender">The derived type</param>
        /// <returns>True if inherits the base type</returns>
        public static bool Inherits<T>(this Type sender)
        {
            return sender.Inherits(typeof(T));
        }
        /// <summary>
        /// Determines if the sender (Assembly) has an attribute (T : Attribute)
        /// If called on an references assembly, this method always returns false.
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="sender">The assembly type</param>
        /// <param name="inherit">Should inheritance be regarded</param>
        /// <returns>True if the assembly is referencing the type <c>T</c>.</returns>
        public static bool IsDefined<T>(this Assembly sender, bool inherit) where T : Attribute
        {
            if (sender == null)
            {
                return false;
            }
            return sender.IsDefined(typeof(T), inherit);
        }

        /// <summary>
        /// Determines if the sender (Assembly) has an attribute (T : Attribute)
        /// If called on an references assembly, this method always returns false.
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="sender">The assembly type</param>
        /// <returns>True if the assembly is referencing the type <c>T</c>.</returns>
        public static bool IsDefined<T>(this Assembly sender) where T : Attribute
        {
            return sender.IsDefined<T>(false);
        }

        /// <summary>
        /// Determines if the sender (MemberInfo) has an attribute (T : Attribute)
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="sender">The member info type</param>
        /// <param name="inherit">Should inheritance be regarded</param>
        /// <returns>True if the member info is referencing the type <c>T</c>.</returns>
        public static bool IsDefined<T>(this MemberInfo sender, bool inherit) where T : Attribute
        {
            if (sender == null)
            {
                return false;
            }
            return sender.IsDefined(typeof(T), inherit);
        }
        /// <summary>
        /// Determines if the current method's declaring type is the same as the inheriting type.
        /// </summary>
        /// <param name="sender">The method to determine</param>
        /// <returns>True if the declaring type is inherited</returns>
        public static bool IsOverridden(this MethodInfo sender)
        {
            if (sender == null)
            {
                return false;
            }
            if (sender.IsAbstract)
            {
                // An abstract method counts as not overridden.
                return false;//effectively overriden
            }
            // The method counts as overridden when its declaring type differs from that of its
            // root base definition.
            return sender.GetBaseDefinition().DeclaringType != sender.DeclaringType;
        }

        /// <summary>
        /// Gets the method from a lambda expression
        /// </summary>
        /// <typeparam name="T">The object holding a method</typeparam>
        /// <param name="lambda">The lambda to gather the method info from</param>
        /// <returns>The method</returns>
        public static MethodInfo GetMethod<T>(Expression<Action<T>> lambda)
        {
            var methodCallExpression = lambda.Body as MethodCallExpression;
            if (methodCallExpression == null)
            {
                throw new ArgumentException("Expression body was expected to be a method call, but was '" + lambda.Body + "' (" + lambda.Body?.GetType() + ")");
            }
            return methodCallExpression.Method;
        }
        /// <summary>
        /// Gets the method from a lambda expression as declared on the sender's own type
        /// </summary>
        /// <typeparam name="T">The object holding a method</typeparam>
        /// <param name="sender">The object holding the method</param>
        /// <param name="lambda">The lambda to gather the method info from</param>
        /// <returns>The method declared on the sender's type, or null</returns>
        public static MethodInfo GetMethod<T>(T sender, Expression<Action<T>> lambda)
        {
            var method = GetMethod(lambda);
            var parameterTypes = method.GetParameters().Select(i => i.ParameterType).ToArray();
            // Only methods declared on the runtime type itself, with the same parameter types, are
            // looked up. An inherited method that is not redeclared gives null.
            return sender.GetType().GetMethod(method.Name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, parameterTypes, null);
        }
        /// <summary>
        /// Determines if the method called from the lambda is overridden (declared on inherited type) by the inherited object
        /// </summary>
        /// <typeparam name="T">The object holding the method</typeparam>
        /// <param name="sender">The object holding the method and inheriting from the type needed to evaluate</param>
        /// <param name="lambda">The lambda to invoke the method.</param>
        /// <returns>True if the lambda is executing on a method that has been overridden</returns>
        public static bool IsOverridden<T>(T sender, Expression<Action<T>> lambda)
        {
            // The result is true when the runtime type of sender declares its own version of the
            // called method.
            return GetMethod(sender, lambda) != null;
        }

        /// <summary>
        /// Determines if the required attribute is defined along the chain of the memberinfo
        /// </summary>
        /// <typeparam name="T">The attribute to test for</typeparam>
        /// <param name="sender">The MemberInfo-derived object</param>
        /// <returns>True if the attribute has been declared along the way</returns>
        public static bool IsDefinedInChain<T>(this MemberInfo sender) where T : Attribute
        {
            if (sender == null)
            {
                return false;
            }
            else if (sender.IsDefined<T>(true))
            {
                return true;
            }
            if (sender.DeclaringType != null)
            {
                foreach (var i in sender.DeclaringType.GetInterfaces())
                {
                    // Interface members are matched by name only, so overloads on the interface
                    // are all considered.
                    var members = i.GetMember(sender.Name);
                    if (members != null)
                    {
                        foreach (var member in members)
                        {
                            if (member.GetType() == sender.GetType())
                            {
                                if (member.IsDefined<T>(true))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the attribute is defined on the ParameterInfo object
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="sender">The parameter info</param>
        /// <param name="inherit">If it is on an inherited type, take it there</param>
        /// <returns>True if the attribute has been applied to the parameter</returns>
        public static bool IsDefined<T>(this ParameterInfo sender, bool inherit) where T : Attribute
        {
            if (sender == null)
            {
                return false;
            }
            return sender.IsDefined(typeof(T), inherit);
        }
        /// <summary>
        /// Indicates if the type is nullable
        /// </summary>
        /// <param name="sender">The type to check</param>
        /// <returns>True if nullable</returns>
        public static bool IsNullable(this Type sender)
        {
            // A string counts as nullable here, together with Nullable<T>; other reference types
            // give false.
            if (sender == typeof(string))
            {
                return true;
            }
            if (sender.IsGenericType && sender.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the content of a nullable type
        /// </summary>
        /// <param name="sender">The type to check</param>
        /// <returns>The nested type</returns>
        public static Type GetNullableContentType(this Type sender)
        {
            if (sender.IsGenericType && sender.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                return Nullable.GetUnderlyingType(sender);
            }

            return sender;
        }
        /// <summary>
        /// Determines if the type is blocked from interacting with the underlying Persist objects
        /// </summary>
        /// <param name="sender">The type</param>
        /// <returns>True if blocked</returns>
        internal static bool IsBlockedType(this Type sender)
        {
            var blockedTypes = new List<Type>();
            blockedTypes.Add(typeof(Uri));
            return blockedTypes.Contains(sender);
        }
        //gets the simple types that metadataproperty supports
        public static bool IsPrimary(this Type sender)
        {
            if (sender == null)
            {
                return false;
            }
            // Collections and dictionaries are tested first because GetCorrectType would otherwise
            // reduce, for example, a List<Guid> to Guid and report it as primary.
            if (sender.IsCollection() || sender.IsDictionary())
            {
                return false;
            }
            var type = sender.GetCorrectType();
            var primaryTypes = new List<Type>();
            primaryTypes.Add(typeof(object));
            primaryTypes.Add(typeof(Size));
            primaryTypes.Add(typeof(string));
            primaryTypes.Add(typeof(DateTime));
            primaryTypes.Add(typeof(Guid));
            primaryTypes.Add(typeof(Path));
            primaryTypes.Add(typeof(decimal));
            primaryTypes.Add(typeof(byte[]));
            primaryTypes.Add(typeof(Type));
            primaryTypes.Add(typeof(Color));
            primaryTypes.Add(typeof(System.Globalization.CultureInfo));
            // Every enum and every CLR primitive counts as primary, along with the listed types.
            // Nullable forms are unwrapped by GetCorrectType first.
            if (type.IsEnum || type.IsPrimitive || primaryTypes.Contains(type))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Determines if the type of sender is a List {T}
        /// </summary>
        /// <param name="sender">The type info class to test</param>
        /// <returns>True if the type is a IList of T</returns>
        public static bool IsList(this Type sender)
        {
            if (sender == typeof(string))
            {
                return false;
            }
            if (sender.IsGenericType)
            {
                var genArgs = sender.GetGenericArguments();
                if (genArgs.Length == 1)
                {
                    var interfaceType = typeof(IList<>).MakeGenericType(genArgs);
                    return sender.Inherits(interfaceType);
                }
            }
            return false;
        }
        /// <summary>
        /// Determines if the type of sender is a HashSet {T}
        /// </summary>
        /// <param name="sender">The type info class to test</param>
        /// <returns>True if the type is a ISet of T</returns>
        public static bool IsSet(this Type sender)
        {
            if (sender == typeof(string))
            {
                return false;
            }
            if (sender.IsGenericType)
            {
                var genArgs = sender.GetGenericArguments();
                if (genArgs.Length == 1)
                {
                    var interfaceType = typeof(ISet<>).MakeGenericType(genArgs);
                    return sender.Inherits(interfaceType);
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the type of sender is a EntitySet {IEntity}
        /// </summary>
        /// <param name="sender">The type info class to test</param>
        /// <returns>True if the type is a ISet of IEntity</returns>
        public static bool IsEntitySet(this Type sender)
        {
            // The type must be a single-argument generic that implements ISet<T>, where T
            // implements IEntity.
            return sender.IsSet() && sender.GetGenericArguments().First().Inherits<IEntity>();
        }
        /// <summary>
        /// Determines if the type of sender is a EntityList {IEntity}
        /// </summary>
        /// <param name="sender">The type info class to test</param>
        /// <returns>True if the type is a IList of IEntity</returns>
        public static bool IsEntityList(this Type sender)
        {
            return sender.IsList() && sender.GetGenericArguments().First().Inherits<IEntity>();
        }
        /// <summary>
        /// Determines if the type of sender is a Collection {T} [Not string]
        /// </summary>
        /// <param name="sender">The type info class to test</param>
        /// <returns>True if the type is a ICollection of T</returns>
        public static bool IsCollection(this Type sender)
        {
            if (sender == typeof(string))
            {
                return false;
            }
            if (sender.IsGenericType)
            {
                var genArgs = sender.GetGenericArguments();
                if (genArgs.Length == 1)
                {

                    // This tests IEnumerable<T>, not ICollection<T>, so any single-argument
                    // generic enumerable counts as a collection.
                    var interfaceType = typeof(IEnumerable<>).MakeGenericType(genArgs);
                    return sender.Inherits(interfaceType);
                }
            }
            return false;
        }
        /// <summary>
        /// Determines if the type of sender is a Dictionary {Key, Value}
        /// </summary>
        /// <param name="sender">The type info class to test</param>
        /// <returns>True if the type is a IDictionary</returns>
        public static bool IsDictionary(this Type sender)
        {
            if (sender.IsGenericType)
            {
                var genArgs = sender.GetGenericArguments();
                if (genArgs.Length == 2)
                {
                    var interfaceType = typeof(IDictionary<,>).MakeGenericType(genArgs);
                    // Only generic types with two type arguments that implement IDictionary<K,V>
                    // qualify; non-generic dictionaries give false.
                    return sender.Inherits(interfaceType);
                }
            }
            return false;
        }
    }
}
