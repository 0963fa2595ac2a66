/*
 * Maps a dictionary-valued property. Configure takes the key and value types from the property's
 * two generic arguments, and AddValue stores a key and value pair by reflection.
 */
using System;
using System.Reflection;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    public class RelatedDictionary : RelatedCollectionBase
    {
        #region Configuration

        public Type KeyType { get; private set; }

        public Type KeyContentType { get; private set; }

        public Type ValueContentType { get; private set; }

        public Type ValueType { get; private set; }

        #endregion Configuration


        #region Constructors
        protected RelatedDictionary() { }

        internal RelatedDictionary(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation) { }


        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);

            this.MappingType = MappingType.RelatedDictionary;

            Type[] types = t.PropertyType.GetGenericArguments();
            this.KeyType = types[0];
            this.ValueType = types[1];
            this.KeyContentType = ReflectionHelper.GetContentType(this.KeyType);
            this.ValueContentType = ReflectionHelper.GetContentType(this.ValueType);
            // ContentType is set to the value type, replacing whatever the base configuration
            // derived for it.
            this.ContentType = types[1];
        }

        #endregion Constructors



        #region Value Manipulation

        public void AddValue(object instance, object key, object value)
        {
            object dictionary = this.PropertyInfo.GetValue(instance, null);

            // Removing the key first turns Add into a replace: if key k holds 1, AddValue(k, 2)
            // removes k and then adds it with 2, instead of failing on a duplicate key. Both
            // methods are found on the declared property type, and the dictionary is read without
            // creating one.
            this.PropertyInfo.PropertyType.GetMethod("Remove", new System.Type[] { this.KeyType }).Invoke(dictionary, new object[] { key });
            this.PropertyInfo.PropertyType.GetMethod("Add", new System.Type[] { this.KeyType, this.ValueType }).Invoke(dictionary, new object[] { key, value });

        }

        #endregion Value Manipulation
    }

}
