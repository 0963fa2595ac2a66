/*
 * Maps dictionary-typed properties. Configure reads the two generic arguments of the property type
 * into KeyType and ValueType, along with their content types, and makes the value type the
 * ContentType. RelatedDictionary also resolves the Class mapping of that value type and forwards
 * navigation to it. RelatedPrimaryDictionary, chosen for primary value types, has no Mapping or
 * Navigate. AddValue in both classes replaces an entry by removing its key before adding it.
 */
using System;
using System.Reflection;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Resources;
using Newtonsoft.Json;

namespace CALRIBEX.LANVARO.Mapping
{
    public class RelatedDictionary : RelatedCollectionBase, IRelatedMapping
    {
        public Type KeyType { get; private set; }

        public Type KeyContentType { get; private set; }

        public Type ValueContentType { get; private set; }

        public Type ValueType { get; private set; }

        /// <summary>
        /// Resolved on each read from ContentType, which Configure sets to the dictionary's value
        /// type, not its key type.
        /// </summary>
        public Class Mapping
        {
            get
            {
                return ContentType.GetMapping();
            }
        }

        protected RelatedDictionary() { }

        internal RelatedDictionary(Class owner, PropertyInfo propertyInformation)
            : base(owner, propertyInformation)
        {
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            MappingType = MappingType.RelatedDictionary;
            // Expects a generic property type with at least two type arguments. For
            // Dictionary<string, Order>, KeyType is string, and ValueType and ContentType are
            // Order.
            var args = t.PropertyType.GetGenericArguments();
            KeyType = args[0];
            ValueType = args[1];
            KeyContentType = ReflectionHelper.GetContentType(KeyType);
            ValueContentType = ReflectionHelper.GetContentType(ValueType);
            // Replaces whatever ContentType base.Configure assigned.
            ContentType = args[1];
        }

        public void AddValue(object instance, object key, object value)
        {
            // Reads the dictionary as stored, without creating one; Remove and Add are looked up
            // on the declared property type.
            var dictionary = this.PropertyInfo.GetValue(instance, null);
            // Removing the key first means a repeated key replaces the earlier value instead of
            // reaching Add as a duplicate. Adding key "a" twice leaves only the second value.
            this.PropertyInfo.PropertyType.GetMethod("Remove", new Type[] { KeyType }).Invoke(dictionary, new object[] { key });
            this.PropertyInfo.PropertyType.GetMethod("Add", new Type[] { KeyType, ValueType }).Invoke(dictionary, new object[] { key, value });
        }

        public override NavigatableItem Navigate(string location)
        {
            return Mapping.Navigate(location);
        }
    }

    public class RelatedPrimaryDictionary : RelatedCollectionBase
    {
        public Type KeyType { get; private set; }

        public Type KeyContentType { get; private set; }

        public Type ValueContentType { get; private set; }

        public Type ValueType { get; private set; }

        protected RelatedPrimaryDictionary() { }

        internal RelatedPrimaryDictionary(Class owner, PropertyInfo propertyInformation)
            : base(owner, propertyInformation)
        {
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            // Uses the same RelatedDictionary tag as RelatedDictionary, so the class is what tells
            // the two apart.
            MappingType = MappingType.RelatedDictionary;
            var args = t.PropertyType.GetGenericArguments();
            KeyType = args[0];
            ValueType = args[1];
            KeyContentType = ReflectionHelper.GetContentType(KeyType);
            ValueContentType = ReflectionHelper.GetContentType(ValueType);
            ContentType = args[1];
        }

        public void AddValue(object instance, object key, object value)
        {
            var dictionary = this.PropertyInfo.GetValue(instance, null);
            // Same remove-then-add order as RelatedDictionary.AddValue, so an existing key gets
            // the new value.
            this.PropertyInfo.PropertyType.GetMethod("Remove", new Type[] { KeyType }).Invoke(dictionary, new object[] { key });
            this.PropertyInfo.PropertyType.GetMethod("Add", new Type[] { KeyType, ValueType }).Invoke(dictionary, new object[] { key, value });
        }
    }
}
