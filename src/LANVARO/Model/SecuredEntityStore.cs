/*
 * Wraps EntityStore and PocoStore so that reads, counts, loads, saves, deletes, archives and
 * unarchives first ask Application.Current.User for permission on the ContentPointer. Queries are
 * built as a pipeline: GetBaseQuery(pointer) picks a source query from the shape of the pointer,
 * GetBaseQuery(pointer, settings) narrows it with the named filter, SubSelection, Where clause and
 * quick search, then the model-wide filters run, then ordering, and Skip/Take always come last.
 * Saving loads or creates an instance, copies the received dictionary onto it through the
 * recursive Update walk over the class mapping, and hands it back to the store. The IsValid
 * methods parse dynamic LINQ text against an empty in-memory list without touching the store. All
 * members are static and share no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;

namespace CALRIBEX.LANVARO.Model
{
    public class SecuredEntityStore
    {

        /// <summary>
        /// Used by GetBaseQuery when the pointer is stored and the navigation member's mapped type
        /// is itself an IQueryable. The owner is loaded, its class is checked against
        /// pointer.Mapping.ContentType (a QueryException otherwise), and the member's own queryable
        /// is returned as the source query.
        /// </summary>
        private static IQueryable GetIQueryableQuery(ContentPointer pointer)
        {
            IEntity instance = null;
            if (pointer.HasIdentifier && !pointer.IsEmptyIdentifier)
            {
                instance = EntityStore.Load(pointer.Identifier);
            }

            if (!instance.GetType().Inherits(pointer.Mapping.ContentType))
            {
                throw new QueryException(string.Format("instance does not inherit {0}", pointer.Mapping.ContentType));
            }

            return (IQueryable)pointer.Mapping.GetValue(instance, pointer.NavigationPath);
        }

        private static IQueryable GetCollectionOtherEndIsOneQuery(ContentPointer pointer)
        {

            IQueryable collectionQuery = EntityStore.Query(pointer.NavigationClass.ContentType);
            var property = (pointer.NavigationMapping as CALRIBEX.LANVARO.Mapping.RelatedCollection).RelatedProperty;

            return collectionQuery.Where(property.Name + ".ID = @0", pointer.Identifier);

        }

        /// <summary>
        /// Many-to-many source. The query starts from the owner's class, is narrowed to the owner's
        /// ID when the pointer is stored, and SelectMany over the navigation path then flattens
        /// that owner's related collection into the result. Without the ID filter, SelectMany would
        /// flatten the collections of every owner.
        /// </summary>
        private static IQueryable GetRelatedCollectionQuery(ContentPointer pointer)
        {
            var path = pointer.NavigationPath.ToString();

            IQueryable mainQuery = EntityStore.Query(pointer.Mapping.ContentType);
            if (pointer.IsStored)
            {
                mainQuery = mainQuery.Where("ID == @0", pointer.Identifier);
            }

            mainQuery = mainQuery.SelectMany(path);

            return mainQuery;

        }

        /// <summary>
        /// Reads the collection from a loaded owner and queries it in memory, so item order is that
        /// of the collection. Returns null when the mapping is neither entity nor POCO, when
        /// nothing loads, or when the member is not IEnumerable; GetBaseQuery then substitutes an
        /// empty list.
        /// </summary>
        private static IQueryable GetInMemoryCollectionQuery(ContentPointer pointer)
        {
            object navigationInstance = null;
            if (pointer.Mapping.IsEntityType)
            {
                navigationInstance = EntityStore.Load(pointer.Identifier);
            }
            // Both checks run in turn, so if both flags were set the POCO load would replace the
            // entity load.
            if (pointer.Mapping.IsPocoType)
            {
                navigationInstance = PocoStore.Load(pointer.Identifier, pointer.Mapping.ContentType);
            }

            if (navigationInstance != null)
            {
                var navigationCollection = pointer.Mapping.GetValue(navigationInstance, pointer.NavigationPath) as IEnumerable;

                if (navigationCollection != null)
                {


                    var query = navigationCollection.AsQueryable();
                    // Null entries are dropped with the dynamic predicate "it != null", except
                    // when the navigation content type is an interface.
                    if (!pointer.NavigationClass.ContentType.IsInterface)
                    {
                        query = query.Where("it != null");
                    }

                    return query;
                }
            }

            return null;
        }

        /// <summary>
        /// Unrestricted query over every stored instance of the navigation class, reached when the
        /// navigation member is a single related mapping.
        /// </summary>
        private static IQueryable GetRelatedMappingQuery(ContentPointer pointer)
        {

            return EntityStore.Query(pointer.NavigationClass.ContentType);
        }

        /// <summary>
        /// Always returns null, so GetBaseQuery falls back to an empty typed list and a collection
        /// under an unsaved owner queries as empty.
        /// </summary>
        private static IQueryable GetNonStoredCollectionQuery(ContentPointer pointer)
        {
            return null;
        }

        /// <summary>
        /// Whole-class source used when the pointer has neither an identifier of a stored item nor
        /// a navigation path.
        /// </summary>
        private static IQueryable GetClassQuery(ContentPointer pointer)
        {

            return EntityStore.Query(pointer.NavigationClass.ContentType);
        }

        /// <summary>
        /// Parsing happens when Where builds its expression against an empty List of the given
        /// type. No data is read, and any parse or member-resolution error surfaces as an exception
        /// and becomes false. A null or empty clause counts as valid because no filter will be
        /// applied.
        /// </summary>
        public static bool IsValidWhereClause(Type type, string query)
        {

            if (string.IsNullOrEmpty(query))
            {
                return true;
            }

            try
            {
                IList list = Activator.CreateInstance(typeof(List<>).MakeGenericType(type)) as IList;
                IQueryable fakeQueryable = list.AsQueryable();
                fakeQueryable.Where(query);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same technique as IsValidWhereClause, applied to an OrderBy string such as "Name
        /// descending".
        /// </summary>
        public static bool IsValidOrderByClause(Type type, string query)
        {

            if (string.IsNullOrEmpty(query))
            {
                return true;
            }

            try
            {
                IList list = Activator.CreateInstance(typeof(List<>).MakeGenericType(type)) as IList;
                IQueryable fakeQueryable = list.AsQueryable();
                fakeQueryable.OrderBy(query);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// When grouping is given, the empty list is grouped by that key with "it" as the element,
        /// so the select text is parsed against the groupings (Key and aggregates over the group)
        /// rather than against single items. An empty select returns true before the grouping text
        /// is parsed.
        /// </summary>
        public static bool IsValidSelectClause(Type type, string grouping, string select)
        {
            if (string.IsNullOrEmpty(select))
            {
                return true;
            }

            try
            {
                IList list = Activator.CreateInstance(typeof(List<>).MakeGenericType(type)) as IList;
                IQueryable fakeQueryable = list.AsQueryable();

                if (!string.IsNullOrEmpty(grouping))
                {
                    fakeQueryable = fakeQueryable.GroupBy(grouping, "it");
                }

                fakeQueryable.Select(select);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Single-item source kept as a queryable, so filters and ordering still compose on it.
        /// </summary>
        private static IQueryable GetIndividualQuery(ContentPointer pointer)
        {
            return EntityStore.Query(pointer.NavigationClass.ContentType).Where("ID == @0", pointer.Identifier);
        }

        public static IQueryable QueryAll(ContentPointer pointer)
        {
            return QueryAll(pointer, QuerySettings.Default);
        }

        /// <summary>
        /// Read permission is checked on the given pointer, but the query is built from
        /// NavigationClass.GetPointer(), so it covers all instances of the navigation class and not
        /// only the owner's items. The model filters still receive the original pointer, and
        /// Skip/Take run after ordering.
        /// </summary>
        public static IQueryable QueryAll(ContentPointer pointer, QuerySettings querySettings)
        {

            Application.Current.User.EnsureCanRead(pointer);

            var query = SecuredEntityStore.GetQuery(pointer.NavigationClass.GetPointer(), querySettings);
            return SecuredEntityStore.ApplySkipTake(Application.Current.Mapping.Model.ApplyFilters(pointer, query), querySettings);
        }

        /// <summary>
        /// Chooses the source query, and the order of the branches matters: single stored item;
        /// whole class; stored member of IQueryable type; stored RelatedCollection; unstored
        /// RelatedCollection; other related mapping. For entity collections, unrelated or sortable
        /// ones are read in memory, a collection whose other end is also a collection uses
        /// SelectMany, and the rest are filtered on the back-reference.
        /// </summary>
        private static IQueryable GetBaseQuery(ContentPointer pointer)
        {
            IQueryable query = null;

            if (pointer.IsStored && !pointer.HasNavigationPath)
            {
                query = GetIndividualQuery(pointer);
            }
            else if (!pointer.IsStored && !pointer.HasNavigationPath)
            {
                query = GetClassQuery(pointer);
            }
            else if (pointer.IsStored && pointer.NavigationMapping.Type.Inherits<IQueryable>())
            {
                query = GetIQueryableQuery(pointer);
            }
            else if (pointer.IsStored && pointer.NavigationMapping is CALRIBEX.LANVARO.Mapping.RelatedCollection)
            {
                var relatedProperty = pointer.NavigationMapping as CALRIBEX.LANVARO.Mapping.RelatedCollection;

                if (relatedProperty.Mapping.IsEntityType)
                {
                    // Sortable collections take the in-memory path, and ApplyOrderBy adds no
                    // default sort for them, so their stored order is kept.
                    if (!relatedProperty.IsRelated || relatedProperty.IsSortable)
                    {
                        query = GetInMemoryCollectionQuery(pointer);
                    }
                    else if (relatedProperty.RelatedProperty is CALRIBEX.LANVARO.Mapping.RelatedCollection)
                    {
                        query = GetRelatedCollectionQuery(pointer);
                    }
                    else
                    {
                        query = GetCollectionOtherEndIsOneQuery(pointer);
                    }
                }
                else
                {
                    // Collections whose mapping is not an entity type are read directly from the
                    // loaded owner instead of being queried from the store.
                    IEntity instance = EntityStore.Load(pointer.Identifier);
                    var navigationCollection = pointer.Mapping.GetValue(instance, pointer.NavigationPath) as IEnumerable;

                    if (navigationCollection != null)
                    {
                        query = navigationCollection.AsQueryable().ToArrayList().AsQueryable();
                    }
                }
            }
            else if (!pointer.IsStored && pointer.NavigationMapping is CALRIBEX.LANVARO.Mapping.RelatedCollection)
            {

                query = GetNonStoredCollectionQuery(pointer);
            }
            else if (pointer.NavigationMapping is CALRIBEX.LANVARO.Mapping.IRelatedMapping)
            {
                query = GetRelatedMappingQuery(pointer);
            }

            // Any case that yields no query becomes an empty List of the navigation content type,
            // so callers always receive a non-null typed IQueryable.
            if (query == null)
            {
                return (Activator.CreateInstance(typeof(List<>).MakeGenericType(pointer.NavigationClass.ContentType)) as IList).AsQueryable();
            }
            else
            {
                return query;
            }

        }

        /// <summary>
        /// A null querySettings is treated as QuerySettings.Default. Each step below only narrows
        /// the source: first the user's named sub-selection (skipped when GetSubSelection returns
        /// null), then the ID list, then the raw Where text, then the quick search.
        /// </summary>
        private static IQueryable GetBaseQuery(ContentPointer pointer, QuerySettings querySettings)
        {
            if (querySettings == null)
            {
                querySettings = QuerySettings.Default;
            }

            IQueryable query = GetBaseQuery(pointer);

            if (!string.IsNullOrEmpty(querySettings.Filter))
            {
                var filter = Application.Current.User.GetSubSelection(pointer, querySettings.Filter);
                if (filter != null)
                {
                    query = filter.Apply(pointer, query);
                }
            }
            if (querySettings.SubSelection != null)
            {
                // Example: a SubSelection holding IDs A and B keeps only the items whose ID is A
                // or B; the items must expose an ID member.
                query = query.Where("@0.Contains(ID)", querySettings.SubSelection);
            }
            if (!string.IsNullOrEmpty(querySettings.Where))
            {
                try
                {
                    query = query.Where(querySettings.Where);
                }
                catch (Exception exception)
                {
                    // Only Where errors are rewrapped with the translated message; failures in the
                    // sub-selection or the quick search propagate unchanged.
                    throw new QueryException(Resources.ApplicationTranslation.InvalidWhereClause, exception);
                }
            }
            if (!string.IsNullOrEmpty(querySettings.QuickSearchString))
            {
                query = query.QuickSearch(querySettings.QuickSearchString);
            }

            return query;

        }


        /// <summary>
        /// With an empty identifier, an empty typed list is returned straight away, before
        /// EnsureCanRead, filters or ordering run.
        /// </summary>
        public static IQueryable Query(ContentPointer pointer)
        {
            if(pointer.IsEmptyIdentifier)
            {
                return (Activator.CreateInstance(typeof(List<>).MakeGenericType(pointer.NavigationClass.ContentType)) as IEnumerable).AsQueryable();
            }

            return Query(pointer, QuerySettings.Default);
        }

        /// <summary>
        /// Permission check, then base query, model filters and ordering through GetQuery, and
        /// paging last, so Skip and Take count positions in the filtered, sorted result.
        /// </summary>
        public static IQueryable Query(ContentPointer pointer, QuerySettings querySettings)
        {

            Application.Current.User.EnsureCanRead(pointer);

            var query = GetQuery(pointer, querySettings);

            return ApplySkipTake(query, querySettings);
        }

        /// <summary>
        /// Skip is applied before Take, and zero or negative values leave the query untouched.
        /// Example: Skip 20 and Take 10 return items 21 to 30 of the ordered result.
        /// </summary>
        private static IQueryable ApplySkipTake(IQueryable query, QuerySettings querySettings)
        {
            if (querySettings != null && querySettings.Skip > 0)
            {
                query = query.Skip(querySettings.Skip);
            }

            if (querySettings != null && querySettings.Take > 0)
            {
                query = query.Take(querySettings.Take);
            }

            return query;
        }

        /// <summary>
        /// An explicit OrderBy always wins, and only its ParseException is rewrapped as a
        /// QueryException. Otherwise the navigation class's SortPath is used, with " descending"
        /// appended when that property's SortMode is Descending (for example "Name" becomes "Name
        /// descending"). For related collections this default is skipped when the collection is
        /// sortable.
        /// </summary>
        private static IQueryable ApplyOrderBy(ContentPointer pointer, IQueryable query, QuerySettings querySettings)
        {
            if (querySettings != null && !string.IsNullOrEmpty(querySettings.OrderBy))
            {

                try
                {
                    query = query.OrderBy(querySettings.OrderBy);
                }
                catch (System.Linq.Dynamic.Core.Exceptions.ParseException exception)
                {

                    throw new QueryException("Invalid order by clause", exception);
                }
            }
            else if (pointer.NavigationMapping is CALRIBEX.LANVARO.Mapping.RelatedCollectionBase)
            {
                if (!(pointer.NavigationMapping as CALRIBEX.LANVARO.Mapping.RelatedCollectionBase).IsSortable)
                {
                    var defaultSorter = pointer.NavigationClass.SortPath;
                    if (defaultSorter != null)
                    {

                        // SortPath must resolve to a Property mapping, since the as-cast result is
                        // dereferenced directly.
                        if ((pointer.NavigationClass.NavigateTo(defaultSorter.Value) as CALRIBEX.LANVARO.Mapping.Property).SortMode == OrderByMode.Descending)
                        {
                            query = query.OrderBy(defaultSorter.ToString() + " descending");

                        }
                        else
                        {

                            query = query.OrderBy(defaultSorter.ToString());
                        }
                    }
                }

            }
            else
            {
                var defaultSorter = pointer.NavigationClass.SortPath;
                if (defaultSorter != null)
                {
                    if ((pointer.NavigationClass.NavigateTo(defaultSorter.Value) as CALRIBEX.LANVARO.Mapping.Property).SortMode == OrderByMode.Descending)
                    {
                        query = query.OrderBy(defaultSorter.ToString() + " descending");
                    }
                    else
                    {
                        query = query.OrderBy(defaultSorter.ToString());
                    }
                }
            }

            return query;
        }

        /// <summary>
        /// Shared by Query and Count: base query, model filters, then ordering, with no paging.
        /// </summary>
        private static IQueryable GetQuery(ContentPointer pointer, QuerySettings querySettings)
        {
            IQueryable query = GetBaseQuery(pointer, querySettings);
            query = Application.Current.Mapping.Model.ApplyFilters(pointer, query);

            query = ApplyOrderBy(pointer, query, querySettings);

            return query;
        }

        /// <summary>
        /// Same as GetQuery without ordering or paging and without a permission check;
        /// ApplyPostQuery adds ordering and paging afterwards, once the caller has added its own
        /// conditions.
        /// </summary>
        public static IQueryable GetFilterableQuery(ContentPointer pointer, QuerySettings querySettings)
        {
            IQueryable query = GetBaseQuery(pointer, querySettings);
            query = Application.Current.Mapping.Model.ApplyFilters(pointer, query);

            return query;
        }

        internal static IQueryable ApplyPostQuery(ContentPointer pointer, IQueryable query, QuerySettings querySettings)
        {
            query = ApplyOrderBy(pointer, query, querySettings);
            query = ApplySkipTake(query, querySettings);

            return query;
        }

        /// <summary>
        /// Counts the filtered query before Skip/Take, so the result is the total number of
        /// matches, not the size of a page.
        /// </summary>
        public static int Count(ContentPointer pointer, QuerySettings querySettings)
        {
            Application.Current.User.EnsureCanRead(pointer);

            var query = GetQuery(pointer, querySettings);

            return query.Count();
        }

        /// <summary>
        /// QueryAll already applies Skip/Take, so a Take of 10 limits this count to at most 10.
        /// </summary>
        public static int CountAll(ContentPointer pointer, QuerySettings querySettings)
        {
            return QueryAll(pointer, querySettings).Count();
        }

        /// <summary>
        /// Both read and accessibility checks run before dispatching. Entity types are tested
        /// before POCO types, and any other kind throws NotImplementedException.
        /// </summary>
        public static object Load(ContentPointer pointer)
        {
            Application.Current.User.EnsureCanRead(pointer);
            Application.Current.User.EnsureAccessible(pointer);
            if (pointer.NavigationClass.IsEntityType)
            {
                return LoadEntity(pointer);
            }
            else if (pointer.NavigationClass.IsPocoType)
            {
                return LoadPoco(pointer);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// An unstored pointer yields a fresh, unsaved instance of the navigation class instead of
        /// a load.
        /// </summary>
        private static IEntity LoadEntity(ContentPointer pointer)
        {
            if (pointer.IsStored)
            {
                return EntityStore.Load(pointer.Identifier);
            }
            else
            {

                return (IEntity)Activator.CreateInstance(pointer.NavigationClass.ContentType);
            }
        }

        private static IPoco LoadPoco(ContentPointer pointer)
        {
            if (pointer.IsStored)
            {
                return PocoStore.Load(pointer.Identifier, pointer.NavigationClass.ContentType);
            }
            else
            {

                return (IPoco)Activator.CreateInstance(pointer.NavigationClass.ContentType);
            }
        }

        /// <summary>
        /// Dispatches on the kind of class; the write permission check happens inside SaveEntity
        /// and SavePoco.
        /// </summary>
        public static Guid Save(ContentPointer pointer, ExpandoObject newValues)
        {
            if (pointer.NavigationClass.IsEntityType)
            {
                return SaveEntity(pointer, newValues);
            }
            else if (pointer.NavigationClass.IsPocoType)
            {
                return SavePoco(pointer, newValues);
            }
            else
            {
                throw new NotImplementedException("This type cannot be saved");
            }
        }

        /// <summary>
        /// An existing entity is loaded, or a new one is created from pointer.Mapping.ContentType.
        /// Update then copies the received values with a null sub-path, meaning the top-level
        /// class, the store persists the instance, and the instance's ID is returned.
        /// </summary>
        private static Guid SaveEntity(ContentPointer pointer, ExpandoObject newValues)
        {
            Application.Current.User.EnsureCanWrite(pointer);

            IEntity instance;
            if (pointer.IsStored)
            {
                instance = EntityStore.Load(pointer.Identifier);
            }
            else
            {
                instance = (IEntity)Activator.CreateInstance(pointer.Mapping.ContentType);
            }

            Update(pointer, null, instance, newValues);

            EntityStore.Save(instance);

            return instance.ID;
        }

        private static Guid SavePoco(ContentPointer pointer, ExpandoObject newValues)
        {
            Application.Current.User.EnsureCanWrite(pointer);

            IPoco instance;
            if (pointer.IsStored)
            {
                instance = PocoStore.Load(pointer.Identifier, pointer.NavigationClass.ContentType);
            }
            else
            {
                instance = (IPoco)Activator.CreateInstance(pointer.Mapping.ContentType);
            }

            Update(pointer, null, instance, newValues);

            PocoStore.Save(instance);

            return instance.ID;
        }

        /// <summary>
        /// Recursive copy of a received dictionary onto an object. subPath is resolved from the
        /// root pointer through GetPointer, so nested calls pass the root pointer with a dotted
        /// path such as "Address.Country". Only keys present in the dictionary are touched, and
        /// absent keys leave their values as they were. Scalar values are converted with
        /// ValueConverter.FromValue to the mapped property type before being set.
        /// </summary>
        private static void Update(ContentPointer pointer, string subPath, object instance, IDictionary<string, object> receivedInstance)
        {

            var targetPointer = pointer;
            if (!string.IsNullOrEmpty(subPath))
            {
                targetPointer = pointer.GetPointer(subPath);
            }

            foreach (var property in targetPointer.NavigationClass.Properties)
            {
                if (property.CanWrite && receivedInstance != null && receivedInstance.ContainsKey(property.Name))
                {
                    object propertyValue = receivedInstance[property.Name];

                    if (instance != null)
                    {
                        propertyValue = ValueConverter.FromValue(property.Type, propertyValue);
                        targetPointer.NavigationClass.SetValue(instance, property.Name, propertyValue);
                    }
                }
            }

            foreach (var relation in targetPointer.NavigationClass.Relations)
            {
                if (relation.CanWrite)
                {
                    // Single-valued relation. For an entity type, or when a string arrives, the
                    // value is converted directly, for example a GUID string into the loaded
                    // entity. Otherwise the value must be a nested dictionary: null clears the
                    // relation, and a non-null dictionary is copied into the existing related
                    // object by recursion on the extended path.
                    if (relation is CALRIBEX.LANVARO.Mapping.IRelatedMapping && relation.MappingType == CALRIBEX.LANVARO.Mapping.MappingType.Relation)
                    {
                        IDictionary<string, object> relatedPropertyInstance = null;

                        if (receivedInstance != null && receivedInstance.ContainsKey(relation.Name))
                        {
                            if (relation.IsEntityType || receivedInstance[relation.Name] is string)
                            {
                                object propertyValue = receivedInstance[relation.Name];
                                propertyValue = ValueConverter.FromValue(relation.Type, propertyValue);

                                targetPointer.NavigationClass.SetValue(instance, relation.Name, propertyValue);
                            }
                            else
                            {
                                relatedPropertyInstance = (IDictionary<string, object>)receivedInstance[relation.Name];
                                if (relatedPropertyInstance == null)
                                {
                                    targetPointer.NavigationClass.SetValue(instance, relation.Name, null);
                                }
                                else
                                {
                                    object relatedInstance = null;

                                    if (instance != null)
                                    {
                                        relatedInstance = targetPointer.NavigationClass.GetValue(instance, relation.Name, true);
                                    }
                                    // Example: subPath "Address" and relation "Country" give
                                    // "Address.Country"; a null subPath gives "Country".
                                    var relatedPath = GetSubPath(subPath, relation.Name);
                                    Update(pointer, relatedPath, relatedInstance, relatedPropertyInstance);
                                }
                            }
                        }

                    }
                    else if (relation is CALRIBEX.LANVARO.Mapping.PrimaryRelatedCollection)
                    {
                        // Replaces the whole collection: it is cleared first, then each received
                        // item is converted to the content type and added. A null or
                        // non-enumerable value therefore leaves the collection empty.
                        var collection = relation as CALRIBEX.LANVARO.Mapping.PrimaryRelatedCollection;
                        if (receivedInstance != null && receivedInstance.ContainsKey(relation.Name))
                        {
                            IEnumerable originalCollection = receivedInstance[relation.Name] as IEnumerable;
                            collection.ClearValues(instance);

                            foreach (var originalItem in originalCollection ?? new object[0])
                            {
                                object item = ValueConverter.FromValue(relation.ContentType, originalItem);
                                collection.AddValue(instance, item);
                            }
                        }
                    }
                    else if (relation is CALRIBEX.LANVARO.Mapping.RelatedCollection)
                    {
                        var collection = relation as CALRIBEX.LANVARO.Mapping.RelatedCollection;
                        // Non-persistent related collections are left untouched even when a value
                        // for them is received.
                        if (collection.IsPersistent)
                        {
                            if (receivedInstance != null && receivedInstance.ContainsKey(relation.Name))
                            {
                                // The three branches below differ in how each item becomes an
                                // instance. Entity and POCO items are ID strings parsed with
                                // Guid.Parse and loaded from their store; other items must be
                                // dictionaries that are copied into newly created instances by
                                // recursion. In every branch null items are skipped and the
                                // collection is cleared first.
                                if (collection.Mapping.IsEntityType)
                                {
                                    IEnumerable items = receivedInstance[relation.Name] as IEnumerable;
                                    collection.ClearValues(instance);

                                    foreach (var item in items ?? new object[0])
                                    {
                                        if (item != null)
                                        {
                                            var inst = EntityStore.Load(Guid.Parse(item.ToString()));
                                            collection.AddValue(instance, inst);
                                        }
                                    }
                                }
                                else if (collection.Mapping.IsPocoType)
                                {
                                    IEnumerable items = receivedInstance[relation.Name] as IEnumerable;
                                    collection.ClearValues(instance);

                                    foreach (var item in items ?? new object[0])
                                    {
                                        if (item != null)
                                        {
                                            var inst = PocoStore.Load(Guid.Parse(item.ToString()), collection.Mapping.ContentType);
                                            collection.AddValue(instance, inst);
                                        }
                                    }
                                }
                                else
                                {
                                    IEnumerable items = receivedInstance[relation.Name] as IEnumerable;
                                    collection.ClearValues(instance);

                                    foreach (IDictionary<string, object> item in items ?? new object[0])
                                    {
                                        if (item != null)
                                        {
                                            var inst = Activator.CreateInstance(relation.ContentType);
                                            var relatedPath = GetSubPath(subPath, relation.Name);
                                            Update(pointer, relatedPath, inst, item);
                                            collection.AddValue(instance, inst);
                                        }
                                    }
                                }



                            }
                        }

                    }
                }

            }



        }

        /// <summary>
        /// Joins a parent path and a member name with a dot, or returns the name alone at the top
        /// level.
        /// </summary>
        private static string GetSubPath(string subPath, string name)
        {
            string relatedPath;
            if (string.IsNullOrEmpty(subPath))
            {
                relatedPath = name;
            }
            else
            {
                relatedPath = string.Format("{0}.{1}", subPath, name);
            }

            return relatedPath;
        }

        /// <summary>
        /// Requires delete permission, then loads the entity and returns the integer result of
        /// EntityStore.Delete.
        /// </summary>
        public static int Delete(ContentPointer pointer)
        {
            Application.Current.User.EnsureCanDelete(pointer);

            return EntityStore.Delete(EntityStore.Load(pointer.Identifier));
        }

        /// <summary>
        /// The as-cast yields null for an entity that does not implement IArchivableEntity, and
        /// that null is what EntityStore.Archive receives.
        /// </summary>
        public static void Archive(ContentPointer pointer)
        {
            Application.Current.User.EnsureCanArchive(pointer);

            EntityStore.Archive(EntityStore.Load(pointer.Identifier) as IArchivableEntity);
        }

        public static void UnArchive(ContentPointer pointer)
        {
            Application.Current.User.EnsureCanUnArchive(pointer);

            EntityStore.UnArchive(EntityStore.Load(pointer.Identifier) as IUnArchivableEntity);
        }


    }
}
