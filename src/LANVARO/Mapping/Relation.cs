/*
 * Abstract base for related-value mappings, together with the factory that picks a concrete
 * relation for a property. CreateMapping sends collection and dictionary types to
 * CreateCollectionMapping and everything else to CreateInstanceMapping. CreateInstanceMapping
 * returns null for entity types without ComponentAttribute in their chain, so callers can receive
 * null. Configure applies mapping attributes after the base configuration, and GetLabel turns a
 * related value into display text.
 */
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Mapping
{
    public abstract class Relation : ValueItem
    {
        protected Relation()
        {
        }

        internal Relation(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation)
        {
        }

        public override string GetLabel(object value)
        {
            // A null value yields an empty string. With FormatString "#{0}" and value 5 the label
            // is "#5"; without a FormatString, ToString is used.
            if (value != null)
            {
                if (!string.IsNullOrEmpty(FormatString))
                {
                    return string.Format(FormatString, value);
                }
                return value.ToString();
            }
            return string.Empty;
        }

        internal static bool ValidateType(PropertyInfo t)
        {
            // Primary types are rejected here.
            if (ReflectionHelper.IsPrimary(t.PropertyType))
            {
                return false;
            }
            if (ReflectionHelper.Inherits<IEntity>(t.PropertyType))
            {
                if (ReflectionHelper.IsDefinedInChain<ComponentAttribute>(t.PropertyType))
                {
                    return true;
                }
            }
            else if (ReflectionHelper.IsCollection(t.PropertyType))
            {
                return true;
            }
            else if (ReflectionHelper.IsDictionary(t.PropertyType))
            {
                return true;
            }
            return true;
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            // Chained attributes found along the inheritance chain are applied first, then those
            // declared directly on the property (inherit false), so the direct ones run last.
            foreach (ChainedMappingAttribute item in ReflectionHelper.GetCustomAttributesInChain<ChainedMappingAttribute>(t))
            {
                item.Apply(this);
            }
            foreach (InstanceMappingAttribute attribute in t.GetCustomAttributes<InstanceMappingAttribute>(false))
            {
                attribute.Apply(this);
            }
        }

        public bool HasInsertPath { get; set; }

        private static RelatedCollectionBase CreateCollectionMapping(Class owner, PropertyInfo info)
        {
            var contentType = Mapping.GetCorrectType(info.PropertyType);
            if (ReflectionHelper.IsDictionary(info.PropertyType))
            {
                // Tests the dictionary's second generic argument: a primary value type gets
                // RelatedPrimaryDictionary, and any other value type gets RelatedDictionary.
                if (ReflectionHelper.IsPrimary(info.PropertyType.GetGenericArguments().Skip(1).First()))
                {
                    return new RelatedPrimaryDictionary(owner, info);
                }
                else
                {
                    return new RelatedDictionary(owner, info);
                }
            }

            // contentType is the corrected element type. Because the tests run in this order, a
            // primary element type yields PrimaryRelatedCollection even when
            // InverseRelatedPropertyAttribute is present.
            if (ReflectionHelper.IsPrimary(contentType))
            {
                Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingRelatedInverseLinkedList, owner.ContentType, info.Name);
                return new PrimaryRelatedCollection(owner, info);
            }

            if (ReflectionHelper.IsDefined<InverseRelatedPropertyAttribute>(info, false))
            {
                Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingRelatedInverseLinkedList, owner.ContentType, info.Name);
                return new RelatedInverseLinkedList(owner, info);
            }

            Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingList, owner.ContentType, info.Name);
            // A collection not matched by the tests above becomes a plain RelatedCollection.
            return new RelatedCollection(owner, info);
        }

        private static Relation CreateInstanceMapping(Class owner, PropertyInfo info)
        {
            // An entity type becomes a RelatedItem only when ComponentAttribute is defined in its
            // chain; otherwise null is returned. Non-entity types always become a RelatedItem.
            if (ReflectionHelper.Inherits<IEntity>(info.PropertyType) && (!ReflectionHelper.IsDefinedInChain<ComponentAttribute>(info.PropertyType)))
            {
                return null;
            }

            Logging.TraceDebug(typeof(MappingStore), ApplicationTranslation.CreatingRelation, owner.ContentType, info.Name);
            return new RelatedItem(owner, info);
        }

        internal static Relation CreateMapping(Class owner, PropertyInfo info)
        {
            Relation result = null;
            // Dictionaries are tested alongside collections so that both go through
            // CreateCollectionMapping, which checks for a dictionary first.
            if (ReflectionHelper.IsCollection(info.PropertyType) || ReflectionHelper.IsDictionary(info.PropertyType))
            {
                result = CreateCollectionMapping(owner, info);
            }
            else
            {
                result = CreateInstanceMapping(owner, info);
            }
            return result;
        }
    }
}
