using System;
using System.Collections.Generic;
using System.Reflection;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// Represents a mapped value with a possibly inherited content type.
    /// </summary>
    public abstract class Relation : ValueItem
    {
        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected Relation() { }

        /// <summary>
        /// Constructor that initializes the mapping with a property info.
        /// </summary>
        internal Relation(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation) { }

        public override string GetLabel(object value)
        {
            if (value != null)
            {
                if (!string.IsNullOrEmpty(this.FormatString))
                    return string.Format(this.FormatString, value);
                else
                    return value.ToString();
            }
            return string.Empty;
        }

        #region Static Helpers

        /// <summary>
        /// Primary types are rejected; every other branch and the final fallback return true, so
        /// all non-primary types pass.
        /// </summary>
        internal static bool ValidateType(PropertyInfo t)
        {
            // Types that are not ValueItems (Primary, Entity, or Component)
            if (ReflectionHelper.IsPrimary(t.PropertyType)) // Primitive types
                return false;
            else if (ReflectionHelper.Inherits<IEntity>(t.PropertyType) && ReflectionHelper.IsDefinedInChain<CALRIBEX.ASF.Model.Attribute.ComponentAttribute>(t.PropertyType)) // Component instances
                return true;
            else if(ReflectionHelper.IsCollection(t.PropertyType)) // collections
                return true;
            else if(ReflectionHelper.IsDictionary(t.PropertyType)) // Dictionary
                return true;

            return true;
        }
        #endregion Static Helpers

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);

            // Chained attributes are applied before instance attributes, so instance attributes
            // win where both set the same value.
            var explicitBehaviors = ReflectionHelper.GetCustomAttributesInChain<CALRIBEX.ASF.Model.Attribute.ChainedMappingAttribute>(t);
            foreach (var attr in explicitBehaviors)
            {
                attr.Apply(this);
            }

            var instanceBehaviors = t.GetCustomAttributes<CALRIBEX.ASF.Model.Attribute.InstanceMappingAttribute>(false);
            foreach (var attr in instanceBehaviors)
            {
                attr.Apply(this);
            }


        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether the value exists in the database in a sense that it is propered to be used for Where clauses.
        /// </summary>
        public bool HasInsertPath { get; set; }


        #region Static Helpers
        private static RelatedCollectionBase CreateCollectionMapping(Class owner, PropertyInfo info)
        {
            Type contentType = Mapping.GetCorrectType(info.PropertyType);
            // The dictionary test comes first, since a dictionary may also count as a collection.
            if (ReflectionHelper.IsDictionary(info.PropertyType))
            {
                return new RelatedDictionary(owner, info);
            }
            else
            {
                // A collection of primary values always becomes a PrimaryRelatedCollection, even
                // when it carries InverseRelatedPropertyAttribute.
                if (ReflectionHelper.IsPrimary(contentType))
                {
                    ASF.Diagnostics.Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingRelatedInverseLinkedList, new object[] { owner.ContentType, info.Name });
                    return new PrimaryRelatedCollection(owner, info);
                }
                else if (ReflectionHelper.IsDefined<Model.Attribute.InverseRelatedPropertyAttribute>(info, false))
                {
                    ASF.Diagnostics.Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingRelatedInverseLinkedList, new object[] { owner.ContentType, info.Name });
                    return new RelatedInverseLinkedList(owner, info);
                }
                else
                {
                    ASF.Diagnostics.Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingList, new object[] { owner.ContentType, info.Name });
                    return new RelatedCollection(owner, info);
                }
            }
        }

        private static Relation CreateInstanceMapping(Class owner, PropertyInfo info)
        {
            // If it's just an uncomposed entity then it cant be an instance.
            if (ReflectionHelper.Inherits<IEntity>(info.PropertyType) && !ReflectionHelper.IsDefinedInChain<CALRIBEX.ASF.Model.Attribute.ComponentAttribute>(info.PropertyType))
            {
                return null;
            }
            ASF.Diagnostics.Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingRelation, new object[] { owner.ContentType, info.Name });
            return new RelatedItem(owner, info);
        }
        #endregion Static Helpers

        /// <summary>
        /// Creates the a related mapping of the correct type for the property being reviewed.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        internal static Relation CreateMapping(Class owner, PropertyInfo info)
        {
            Relation mapping = null;
            // Collections and dictionaries get collection mappings; any other type is mapped as a
            // single related item.
            if (ReflectionHelper.IsCollection(info.PropertyType) || ReflectionHelper.IsDictionary(info.PropertyType))
                mapping = Relation.CreateCollectionMapping(owner, info);
            else 
                mapping = Relation.CreateInstanceMapping(owner, info);

            return mapping;
        }
    }
}
