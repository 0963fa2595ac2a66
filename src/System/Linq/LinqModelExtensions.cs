using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Linq
{
    /// <summary>
    /// Class providing extension methods that are aware of the underlying LINQ.Dynamic implementation
    /// </summary>
    public static partial class LinqModelExtensions
    {
        /// <summary>
        /// Gets the dynamic linq string needed to search a particular mapping and its child mappings
        /// </summary>
        /// <param name="basePath">The base path to prefix to any items found (expects a trailing dot (.)).</param>
        /// <param name="mapping">The target mapping</param>
        /// <param name="searchString">The string to search for</param>
        /// <param name="mode">The compile mode</param>
        /// <param name="depth">[INTERNAL] Depth tracker to avoid circrefs</param>
        /// <returns>A dynamic linq string that queries for all properties that are marked as searchable</returns>
        private static string GetDLinqString(string basePath, CALRIBEX.LANVARO.Mapping.Class mapping, string searchString, QuickSearchMode mode, int depth)
        {
            // Related mappings are followed at most one level deep. This cuts off circular
            // references, at the cost of skipping deeper searchable data.
            if(depth > 1)
            {
                return null;
            }

            string result = null;
            // Only properties marked Searchable contribute. Each one adds a term, and the terms
            // are joined with || into a single predicate.
            foreach (var item in mapping.AllItems().Where(i => i.PropertyInfo.IsDefined<SearchableAttribute>(true)))//find searchable items
            {
                if (item is IRelatedMapping)
                {
                    var related = item as IRelatedMapping;
                    // A related mapping uses its own name as the prefix. For example, with
                    // Account, its child items give "Account.FirstName.Contains(@0)".
                    var subResult = GetDLinqString(item.Name, related.Mapping, searchString, mode, depth + 1);
                    if (!string.IsNullOrEmpty(subResult))
                    {
                        if (string.IsNullOrEmpty(result))
                        {
                            result = subResult;
                        }
                        else
                        {
                            result = string.Format("{0} || {1}", result, subResult);
                        }
                    }
                }
                else
                {
                    // The format holds {0} for the member path, so it is filled with the name,
                    // prefixed with basePath when there is one.
                    var stringResult = GetDLinqFormat(item, searchString, mode);
                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        if (string.IsNullOrEmpty(result))
                        {
                            if (!string.IsNullOrEmpty(basePath))
                            {
                                string basedPath = string.Format("{0}.{1}", basePath, item.Name);
                                result = string.Format(stringResult, basedPath);
                            }
                            else
                            {
                                result = string.Format(stringResult, item.Name);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(basePath))
                            {
                                string basedPath = string.Format("{0}.{1}", basePath, item.Name);
                                result = string.Format("{0} || {1}", result, string.Format(stringResult, basedPath));
                            }
                            else
                            {
                                result = string.Format("{0} || {1}", result, string.Format(stringResult, item.Name));
                            }
                        }

                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Gets the dynamic linq string needed to search a particular type
        /// </summary>
        /// <param name="t">The target type to search on</param>
        /// <param name="path">The path to use when searching</param>
        /// <param name="searchString">The string to search for</param>
        /// <param name="mode">The mode to search by</param>
        /// <returns>A dynamic linq string containing the search string</returns>
        private static string GetDLinqString(Type t, string path, string searchString, QuickSearchMode mode)
        {
            var mapping = t.GetMapping();
            if (!string.IsNullOrEmpty(path))
            {
                // The terms come from the mapping the path leads to. A collection's terms go
                // inside its Any, so they name the item's own members, without the path.
                var item = mapping.NavigateTo(path);
                mapping = (item as IRelatedMapping).Mapping;
                path = item is RelatedCollection ? null : path;
            }
            return GetDLinqString(path, mapping, searchString, mode, 0);
        }
        /// <summary>
        /// Gets the dynamic linq string needed to search a specific item
        /// </summary>
        /// <param name="item">The item being searched</param>
        /// <param name="searchString">The string to search for</param>
        /// <param name="mode">The mode to search by</param>
        /// <returns>A dynamic linq string containing the search string</returns>
        private static string GetDLinqFormat(ValueItem item, string searchString, QuickSearchMode mode)
        {
            // Numeric properties get a numeric comparison; every other content type is searched
            // as a string.
            if (item.ContentType == typeof(int) || item.ContentType == typeof(long) || item.ContentType == typeof(decimal) || item.ContentType == typeof(double) || item.ContentType == typeof(float))
            {
                return GetDLinqFormatForNumeric(item, searchString);
            }
            else
            {
                return GetDLinqFormatForString(item, searchString, mode);
            }
        }
        /// <summary>
        /// Gets the dynamic linq string needed to search a specific item (any numerics)
        /// </summary>
        /// <param name="item">The item being searched</param>
        /// <param name="searchString">The string to search for</param>
        /// <returns>A dynamic linq string containing the search string</returns>
        private static string GetDLinqFormatForNumeric(ValueItem item, string searchString)
        {
            try
            {
                // The search text is written into the query literally. For example, "42" gives
                // "{0} == 42". Text that is not a number gives null, which leaves the property out
                // of the search.
                var number = Convert.ChangeType(searchString, item.ContentType);
                return "{0} == " + Convert.ToString(number, Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Gets the dynamic linq string needed to search a specific item (strings)
        /// </summary>
        /// <param name="item">The item being searched</param>
        /// <param name="searchString">The string to search for, passed to the query as parameter @0</param>
        /// <param name="mode">The mode to search by</param>
        /// <returns>A dynamic linq string referencing the search string</returns>
        private static string GetDLinqFormatForString(ValueItem item, string searchString, QuickSearchMode mode)
        {
            string format = null;
            switch (mode)
            {
                case QuickSearchMode.Contains:
                    // @0 refers to the first value passed to Where, which is the query string
                    // itself.
                    format = "{0}.Contains(@0)";
                    break;
                case QuickSearchMode.StartsWith:
                    format = "{0}.StartsWith(@0)";
                    break;
                case QuickSearchMode.Endswith:
                    format = "{0}.EndsWith(@0)";
                    break;
                case QuickSearchMode.Equals:
                    format = "{0} == @0";
                    break;
                default: break;
            }
            if (string.IsNullOrEmpty(format))
            {
                throw new Exception("Invalid Quicksearch mode");
            }
            return format;
        }
        /// <summary>
        /// Performs a quick search on the current queryable, using the maximum of supported search modes
        /// </summary>
        /// <typeparam name="TSource">Type of objects the queryable operates on</typeparam>
        /// <param name="source">The queryable</param>
        /// <param name="queryString">The string to search for</param>
        /// <param name="mode">The search mode used when searching. The search object will determine the maximum search capabilities of the underlying engine.</param>
        /// <returns>A filtered queryable</returns>
        public static IQueryable<TSource> QuickSearch<TSource>(this IQueryable<TSource> source, string queryString, QuickSearchMode mode)
        {
            var result = GetDLinqString(source.ElementType, null, queryString, mode);
            // When no searchable term applies, the source is returned unfiltered rather than
            // empty.
            if (string.IsNullOrEmpty(result))
            {
                return source;
            }
            return source.Where(result, queryString);
        }
        /// <summary>
        /// Performs a quick search on the current queryable, using the maximum of supported search modes
        /// </summary>
        /// <param name="source">The queryable</param>
        /// <param name="path">Optional path to start the searching from [Only one level inclusive: 'Account.FirstName' - should service injected references/ classes]</param>
        /// <param name="queryString">The string to search for</param>
        /// <param name="mode">The search mode used when searching. The search object will determine the maximum search capabilities of the underlying engine.</param>
        /// <returns>A filtered queryable</returns>
        public static IQueryable QuickSearch(this IQueryable source, string path, string queryString, QuickSearchMode mode)
        {
            var result = GetDLinqString(source.ElementType, path, queryString, mode);
            if (string.IsNullOrEmpty(result))
            {
                return source;
            }
            if (!string.IsNullOrEmpty(path))
            {//validate that we are working on a collection
                var mapping = source.ElementType.GetMapping();
                var item = mapping.NavigateTo(path);
                // A path that points to a collection has to be wrapped in Any(), for example
                // "Orders.Any(Number.Contains(@0))".
                if (item is RelatedCollection)
                {
                    return source.Where(string.Format("{0}.Any({1})", path, result), queryString);
                }
            }
            return source.Where(result, queryString);
        }
        /// <summary>
        /// Performs a quick search on the current queryable, using the maximum of supported search modes
        /// </summary>
        /// <param name="source">The queryable</param>
        /// <param name="queryString">The string to search for</param>
        /// <param name="mode">The search mode used when searching. The search object will determine the maximum search capabilities of the underlying engine.</param>
        /// <returns>A filtered queryable</returns>
        public static IQueryable QuickSearch(this IQueryable source, string queryString, QuickSearchMode mode)
        {
            return source.QuickSearch(null, queryString, mode);
        }
        /// <summary>
        /// Performs a quick search on the current queryable, using maximum compatability
        /// </summary>
        /// <param name="source">The queryable</param>
        /// <param name="queryString">The string to search for</param>
        /// <returns>A filtered queryable</returns>
        public static IQueryable QuickSearch(this IQueryable source, string queryString)
        {
            return source.QuickSearch(queryString, QuickSearchMode.Contains);
        }

        /// <summary>
        /// Performs a quick search on the current queryable, using maximum compatability
        /// </summary>
        /// <typeparam name="TSource">Type of objects the queryable operates on</typeparam>
        /// <param name="source">The queryable</param>
        /// <param name="queryString">The string to search for</param>
        /// <returns>A filtered queryable</returns>
        public static IQueryable<TSource> QuickSearch<TSource>(this IQueryable<TSource> source, string queryString)
        {
            return source.QuickSearch(queryString, QuickSearchMode.Contains);
        }

        /// <summary>
        /// Sorts a model type randomly using an id
        /// </summary>
        /// <typeparam name="T">The type to sort</typeparam>
        /// <param name="sender">The queryable</param>
        /// <returns>The newly ordered list.</returns>
        public static IQueryable<T> OrderByRandom<T>(this IQueryable<T> sender) where T : IEntity
        {
            // The ordering key is a new Guid, which gives a random order only where the query
            // provider evaluates or translates NewID for each row.
            return sender.OrderBy(i => NewID(sender));
        }
        /// <summary>
        /// Sorts a model type randomly using an id
        /// </summary>
        /// <typeparam name="T">The type to sort</typeparam>
        /// <param name="sender">The queryable</param>
        /// <param name="seed">The seed to use</param>
        /// <returns>The newly ordered list.</returns>
        public static IQueryable<T> OrderByRandom<T>(this IQueryable<T> sender, int seed) where T : IEntity
        {
            return sender.OrderBy(i => Random(sender, seed));
        }

        public static Guid NewID(object pointer)
        {
            return Guid.NewGuid();
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, System.Random> _randoms = new System.Runtime.CompilerServices.ConditionalWeakTable<object, System.Random>();

        /// <summary>
        /// The next number of a generator made with the seed for the pointer (the query), so one
        /// query is ordered the same way for the same seed.
        /// </summary>
        public static int Random(object pointer, int seed)
        {
            var random = _randoms.GetValue(pointer, i => new System.Random(seed));
            lock (random)
            {
                return random.Next();
            }
        }
        /// <summary>
        /// Converts a sequence of arbitrary objects into an ArrayList.
        /// If the objects inherit from IEntity - additionally, it will attempt to find the corresponding ModelStore type.
        /// </summary>
        /// <param name="source">Sender object.</param>
        /// <returns>System.Collections.IList instance.</returns>
        public static IList ToArrayList(this IQueryable source)
        {
            //find out what type we are using
            var type = EntityStore.GetStoreType(source.ElementType);
            // The list is typed by the store type, so every element must be assignable to it or
            // Add throws.
            var list = System.Activator.CreateInstance(typeof(List<>).MakeGenericType(type)) as IList;

            foreach (var entity in source)
            {
                list.Add(entity);
            }
            return list;
        }
        /// <summary>
        /// Evaluate an expression
        /// </summary>
        /// <param name="expr">The expression to interpret</param>
        /// <returns></returns>
        public static string GetPath(Expression expr)
        {
            if (expr is UnaryExpression)
            {
                expr = (expr as UnaryExpression).Operand;
            }
            if (expr is MemberExpression || expr is ParameterExpression)
            {
                // The text before the first dot, the lambda parameter, is dropped. For example,
                // "i.Account.Name" gives "Account.Name"; a bare parameter with no dot gives its
                // own name.
                string exprText = expr.ToString();
                int index = exprText.IndexOf('.');
                return exprText.Substring(index + 1);
            }
            else if (expr is LambdaExpression)
            {
                return GetPath((expr as LambdaExpression).Body);
            }
            // Only member access, bare parameters and lambdas wrapping them are supported.
            throw new Exception("This expression cannot be evaluated. Cannot determine property location.");
        }
    }
}
