#region Using Directives

using System;
using System.Collections.Generic;
using System.Reflection;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Model.DataFilter;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// A property of a mapped class, holding a plain value (Property) or related items (Relation).
    /// </summary>
    public abstract class ValueItem : NavigatableItem
    {
        protected ValueItem()
        {
        }

        protected ValueItem(Class owner, PropertyInfo propertyInfo)
        {
            Parent = owner;
            Configure(propertyInfo);
        }

        public Class Parent { get; set; }

        public PropertyInfo PropertyInfo { get; set; }

        public bool IsStatic { get; set; }

        public virtual bool IsPersistent { get; set; }

        public virtual bool IsSearchable { get; set; }

        public bool IsRequired { get; set; }

        public bool IsEnum { get; set; }

        public bool IsInverse { get; set; }

        public bool IsQuickFilterable { get; set; }

        public string FormatString { get; set; }

        public string StoreName { get; set; }

        public ConditionalAvailabilitySettings ConditionalAvailability { get; set; }

        public IDataFilter Filter { get; set; }

        /// <summary>
        /// Name of the property on the related type that points back at this one.
        /// </summary>
        public string RelatedPropertyName { get; set; }

        public bool IsRelated
        {
            get { return !string.IsNullOrEmpty(RelatedPropertyName); }
        }

        /// <summary>
        /// The item on the related type named by RelatedPropertyName; null when there is none.
        /// </summary>
        public ValueItem RelatedProperty
        {
            get
            {
                if (!IsRelated)
                {
                    return null;
                }
                var mapping = ContentType.GetMapping();
                var result = (ValueItem)mapping.Properties[RelatedPropertyName] ?? mapping.Relations[RelatedPropertyName];
                if (result == null)
                {
                    throw new InversePropertyNotFoundException(RelatedPropertyName, ContentType, Parent.ContentType);
                }
                return result;
            }
        }

        /// <summary>
        /// A reference from a component back to the object that holds it.
        /// </summary>
        public bool IsParentReference
        {
            get { return PropertyInfo != null && PropertyInfo.IsDefinedInChain<ComponentParentReferenceAttribute>(); }
        }

        public bool HasAttribute<T>() where T : System.Attribute
        {
            return PropertyInfo != null && PropertyInfo.IsDefinedInChain<T>();
        }

        /// <summary>
        /// Reads the type information, then applies the property's mapping attributes as a value
        /// item; subclasses apply them again in their own form afterwards.
        /// </summary>
        protected virtual void Configure(PropertyInfo t)
        {
            PropertyInfo = t;
            Type = t.PropertyType;
            ContentType = GetCorrectType(t.PropertyType);
            ID = Guid.NewGuid();
            Name = t.Name;
            ResourceKey = GetCompatibleResourceKey(string.Format("{0}_{1}", Parent.Name, t.Name));
            IsNullable = true;
            var getter = t.GetGetMethod(true);
            var setter = t.GetSetMethod(true);
            IsStatic = getter != null && getter.IsStatic;
            CanRead = getter != null && getter.IsPublic;
            CanWrite = setter != null && setter.IsPublic;
            foreach (ChainedMappingAttribute item in t.GetCustomAttributesInChain<ChainedMappingAttribute>())
            {
                item.Apply(this);
            }
            foreach (InstanceMappingAttribute attribute in t.GetCustomAttributes<InstanceMappingAttribute>(false))
            {
                attribute.Apply(this);
            }
        }

        public object GetValue(object instance)
        {
            return GetValue(instance, false);
        }

        /// <summary>
        /// A null owner gives null, except for static properties.
        /// </summary>
        public virtual object GetValue(object instance, bool createDefault)
        {
            if (!IsStatic && instance == null)
            {
                return null;
            }
            return PropertyInfo.GetValue(instance, null);
        }

        public void SetValue(object instance, object value)
        {
            DoSetValue(instance, value);
        }

        protected internal virtual void DoSetValue(object instance, object value)
        {
            try
            {
                PropertyInfo.SetValue(instance, value, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        /// <summary>
        /// Clears the value when it is the one given.
        /// </summary>
        public virtual void RemoveValue(object instance, object value)
        {
            if (object.Equals(GetValue(instance), value))
            {
                DoSetValue(instance, null);
            }
        }

        public virtual string GetLabel(object instance)
        {
            var value = GetValue(instance);
            return value == null ? string.Empty : value.ToString();
        }

        public virtual IEnumerable<ValidationIssue> Validate(object instance)
        {
            return new List<ValidationIssue>();
        }
    }
}
