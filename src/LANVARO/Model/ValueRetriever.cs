/*
 * Reads, writes, clones and validates objects through their model mapping instead of direct
 * reflection. Most calls look up the mapping for the instance's runtime type and let it resolve
 * the path. CloneAs builds an object of another mapped type by matching member names, cloning
 * single related items recursively and adding collection entries by reference, then saves the
 * result without validation when it is an entity. Validate walks properties and relations,
 * stamping each issue with its dotted path and a label chain built from the root mapping. It
 * descends into related values according to ownership, deep validation and conditional
 * availability.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Workflow;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model
{
    public static class ValueRetriever
    {
        /// <summary>
        /// A null instance returns null before any mapping lookup, so a path through a missing
        /// object reads as null.
        /// </summary>
        public static object GetValue(object instance, Path path)
        {
            if (instance == null)
            {
                return null;
            }
            var mapping = instance.GetType().GetMapping();

            return mapping.GetValue(instance, path);
        }

        /// <summary>
        /// The same lookup as GetValue, but the mapping renders the value as its string form.
        /// </summary>
        public static object GetLabel(object instance, Path path)
        {
            if (instance == null)
            {
                return null;
            }
            var mapping = instance.GetType().GetMapping();

            return mapping.GetStringValue(instance, path);
        }

        /// <summary>
        /// The target type's mapping decides which members are copied, so members found only on the
        /// source are dropped. A member the source lacks throws PathNotFoundException, which is
        /// swallowed, so that member keeps its constructor default. A target type without a
        /// parameterless constructor yields null.
        /// </summary>
        private static object DoClone(object instance, Type cloneType)
        {
            if (instance == null)
            {
                return instance;
            }
            var hasDefaultConstructor = cloneType.GetConstructor(Type.EmptyTypes) != null;
            if (!hasDefaultConstructor)
            {
                return null;
            }

            var clone = Activator.CreateInstance(cloneType);

            var mapping = cloneType.GetMapping();
            var sourceMapping = instance.GetType().GetMapping();

            foreach (var item in mapping.Properties)
            {
                // Identifier properties are skipped, so the clone keeps whatever identifier its
                // constructor gave it.
                if (item is IdentifierProperty)
                {
                    continue;
                }

                // Read-only members of the target are left untouched.
                if (item.CanWrite)
                {
                    try
                    {
                        var valueProperty = sourceMapping.GetValue(instance, item.Name);
                        mapping.SetValue(clone, item.Name, valueProperty);
                    }
                    catch (PathNotFoundException)
                    {

                    }
                }
            }
            foreach (var item in mapping.Relations)
            {
                if (item is RelatedCollection)
                {
                    if (item.CanWrite)
                    {
                        try
                        {
                            // Collection items are added by reference, not cloned. Nulls are
                            // dropped, as are items whose type the clone's content type does not
                            // accept; a null collection adds nothing.
                            var itemList = item as RelatedCollection;
                            var sourceCollection = sourceMapping.GetValue(instance, item.Name) as IEnumerable;
                            foreach (var listItem in sourceCollection ?? new object[0])
                            {
                                if (listItem != null && ReflectionHelper.Inherits(item.ContentType, listItem.GetType()))
                                {
                                    itemList.AddValue(clone, listItem);
                                }
                            }
                        }
                        catch (PathNotFoundException)
                        {

                        }
                    }
                }
                else if (item is RelatedItem)
                {
                    if (item.CanWrite)
                    {
                        try
                        {
                            var sourceValue = sourceMapping.GetValue(instance, item.Name);
                            // The related value is cloned into the relation's content type, not
                            // copied. If that type has no parameterless constructor, the relation
                            // is set to null.
                            var itemClone = DoClone(sourceValue, item.ContentType);
                            item.SetValue(clone, itemClone);
                        }
                        catch (PathNotFoundException)
                        {

                        }
                    }
                }
            }

            return clone;
        }

        /// <summary>
        /// Only the top-level clone is saved here, with validation turned off; a non-entity clone
        /// is returned unsaved.
        /// </summary>
        public static object CloneAs(object instance, Type cloneType)
        {
            var clone = DoClone(instance, cloneType);

            var cloneEntity = clone as IEntity;
            var cloneMapping = cloneType.GetMapping();
            var sourceMapping = instance.GetType().GetMapping();
            if (cloneEntity != null)
            {
                EntityHelper.Save(cloneEntity, EntityStoreValidationMode.None);
            }

            return clone;
        }

        /// <summary>
        /// Issues are appended to context.Issues. The instance's own mapping becomes the root used
        /// to build labels at every depth.
        /// </summary>
        public static void Validate(object instance, ValidationContext context, bool deepValidation)
        {
            if (instance != null)
            {
                var mapping = instance.GetType().GetMapping();
                if (mapping != null)
                {
                    Validate(mapping, instance, context, null, deepValidation);
                }
            }
        }

        /// <summary>
        /// The mapping for the current object is looked up again for each level, while rootMapping
        /// and the growing basePath stay tied to the starting object.
        /// </summary>
        private static void Validate(Class rootMapping, object instance, ValidationContext context, string basePath, bool deepValidation)
        {
            if (instance != null)
            {
                var mapping = Application.Current.Mapping.Model.GetMapping(instance.GetType());
                if (mapping != null)
                {
                    foreach (var item in mapping.Properties)
                    {
                        string path;
                        // For example, basePath "Address" and property "City" give "Address.City";
                        // at the top level the path is just the name.
                        if (!string.IsNullOrEmpty(basePath))
                        {
                            path = string.Format("{0}.{1}", basePath, item.Name);
                        }
                        else
                        {
                            path = item.Name;
                        }
                        // Every property is checked at every level, whatever the deep-validation
                        // setting.
                        var issues = item.Validate(instance);
                        foreach (var issue in issues)
                        {
                            issue.Path = path;
                            issue.PathLabel = GetPathLabel(rootMapping, path);
                        }
                        context.Issues.AddRange(issues);
                    }
                    foreach (var item in mapping.Relations)
                    {
                        string path;
                        if (!string.IsNullOrEmpty(basePath))
                        {
                            path = string.Format("{0}.{1}", basePath, item.Name);
                        }
                        else
                        {
                            path = item.Name;
                        }
                        // Collections are checked as a whole relation; the walk does not descend
                        // into their elements.
                        if (item is RelatedCollectionBase)
                        {
                            var issues = item.Validate(instance);
                            foreach (var issue in issues)
                            {
                                issue.Path = path;
                                issue.PathLabel = GetPathLabel(rootMapping, path);
                            }
                            context.Issues.AddRange(issues);
                        }
                        else
                        {
                            // Parent references are neither checked nor followed, so a child does
                            // not walk back into its parent.
                            if (item.IsParentReference)
                            {
                                continue;
                            }

                            bool isOwned = false;
                            // Without deep validation, only owned (non-entity) children are
                            // followed; related entities are treated as validated elsewhere.
                            if (item is IRelatedMapping && !deepValidation)
                            {
                                // In deep mode isOwned stays false, and the deepValidation flag
                                // alone opens the branch below.
                                isOwned = !(item as IRelatedMapping).Mapping.IsEntityType;
                            }

                            var available = true;
                            // The relation is validated only when the controlling property equals
                            // the configured value, an enum as its int, the form the settings keep.
                            // The check looks one level further up the condition chain, no deeper.
                            if (item.ConditionalAvailability != null && !string.IsNullOrEmpty(item.ConditionalAvailability.PropertyName))
                            {
                                var conditionalPropertyValue = ValueRetriever.GetValue(instance, item.ConditionalAvailability.PropertyName);
                                // For example, an enum property holding a member with value 2
                                // matches a configured Value of 2.
                                available = item.ConditionalAvailability.Value.Equals(conditionalPropertyValue is Enum ? (int)conditionalPropertyValue : conditionalPropertyValue);
                                if (available)
                                {
                                    var conditionalProperty = item.Parent.NavigateTo<ValueItem>(item.ConditionalAvailability.PropertyName);
                                    if (conditionalProperty.ConditionalAvailability != null)
                                    {
                                        var parentConditionalPropertyValue = ValueRetriever.GetValue(instance, conditionalProperty.ConditionalAvailability.PropertyName);
                                        available = conditionalProperty.ConditionalAvailability.Value.Equals(parentConditionalPropertyValue is Enum ? (int)parentConditionalPropertyValue : parentConditionalPropertyValue);
                                    }
                                }
                            }

                            // A relation to an entity is checked only in deep mode. When available
                            // is false, the relation's own checks are skipped and its value is not
                            // visited.
                            if (deepValidation || isOwned)
                            {
                                if (available)
                                {
                                    var issues = item.Validate(instance);
                                    foreach (var issue in issues)
                                    {
                                        issue.Path = path;
                                        issue.PathLabel = GetPathLabel(rootMapping, path);
                                    }
                                    context.Issues.AddRange(issues);

                                    // The isOwned flag is passed to the mapping when reading the
                                    // value. A null value ends the descent on this branch.
                                    var value = mapping.GetValue(instance, item.Name, isOwned);
                                    if (value != null)
                                    {
                                        Validate(rootMapping, value, context, path, deepValidation);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Navigates from the root with a growing prefix and joins the labels found. For
        /// "Address.City", the labels of "Address" and then "Address.City" give something like
        /// "Address &gt; City".
        /// </summary>
        private static string GetPathLabel(Class mapping, string path)
        {
            string result = null;
            string currentPath = null;
            foreach (var item in path.Split('.'))
            {
                if (currentPath == null)
                {
                    currentPath = item;
                }
                else
                {
                    currentPath = currentPath + "." + item;
                }
                var mappingItem = mapping.NavigateTo(currentPath);
                if (result == null)
                {
                    result = mappingItem.Label;
                }
                else
                {
                    result = result + " > " + mappingItem.Label;
                }
            }
            return result;
        }

        /// <summary>
        /// The instance must be non-null, since its runtime type picks the mapping.
        /// </summary>
        public static void SetValue(object instance, Path path, object value)
        {
            var mapping = instance.GetType().GetMapping();
            mapping.SetValue(instance, path, value);
        }

        /// <summary>
        /// The path must lead to a RelatedCollection; otherwise the as-cast gives null and the call
        /// throws NullReferenceException. AddValue and ClearValues below have the same
        /// precondition.
        /// </summary>
        public static bool ContainsValue(object instance, Path path, object value)
        {
            var mapping = instance.GetType().GetMapping();
            return (mapping.NavigateTo(path) as RelatedCollection).ContainsValue(instance, value);
        }

        /// <summary>
        /// Adds the value through the collection relation at the path.
        /// </summary>
        public static void AddValue(object instance, Path path, object value)
        {
            var mapping = instance.GetType().GetMapping();
            (mapping.NavigateTo(path) as RelatedCollection).AddValue(instance, value);
        }

        /// <summary>
        /// Empties the collection at the path through its relation.
        /// </summary>
        public static void ClearValues(object instance, Path path)
        {
            var mapping = instance.GetType().GetMapping();
            (mapping.NavigateTo(path) as RelatedCollection).ClearValues(instance);
        }
    }
}
