/*
 * Holds the registrations a LINQ query translation layer consults: predefined types, and
 * translator objects attached to specific methods and properties. The expression-based overloads
 * take the MethodInfo or PropertyInfo from a lambda through GetMemberInfo and forward it to the
 * reflection overload. That overload creates one translator instance per member with
 * Activator.CreateInstance. Each type or member is stored at most once, and a later registration
 * for a member that is already mapped is ignored, so the first translator wins.
 */
using CALRIBEX.LANVARO.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Pairs one method with the single translator instance created for it when it was registered.
    /// </summary>
    public class MethodQueryMapping
    {
        public MethodQueryMapping(MethodInfo method, IQueryMethodTranslator mapping)
        {
            this.Method = method;
            this.QueryMapping = mapping;
        }

        public MethodInfo Method { get; private set; }

        public IQueryMethodTranslator QueryMapping { get; private set; }
    }

    public class PropertyQueryMapping
    {
        public PropertyQueryMapping(PropertyInfo property, IQueryPropertyTranslator mapping)
        {
            this.Property = property;
            this.QueryMapping = mapping;
        }

        public PropertyInfo Property { get; private set; }

        public IQueryPropertyTranslator QueryMapping { get; private set; }
    }

    public class LinqMapping
    {
        private List<Type> _predefinedTypes = new List<Type>();
        private List<MethodQueryMapping> _methodTranslators = new List<MethodQueryMapping>();
        private List<PropertyQueryMapping> _propertyTranslators = new List<PropertyQueryMapping>();

        public IEnumerable<Type> PredefinedTypes => _predefinedTypes.AsReadOnly();
        public IEnumerable<MethodQueryMapping> MethodTranslators => _methodTranslators.AsReadOnly();
        public IEnumerable<PropertyQueryMapping> PropertyTranslators => _propertyTranslators.AsReadOnly();

        public void RegisterPredefinedType(Type type)
        {
            if (!_predefinedTypes.Contains(type))
            {
                _predefinedTypes.Add(type);
            }
        }

        public void RegisterPredefinedType<T>()
        {
            this.RegisterPredefinedType(typeof(T));
        }

        public void RegisterMethodTranslator<T, TMapping>(Expression<Action<T>> method) where TMapping : IQueryMethodTranslator
        {
            // If GetMemberInfo returns something other than a MethodInfo, the as-cast yields null,
            // and null is what gets registered as the method key.
            MethodInfo methodInfo = method.GetMemberInfo() as MethodInfo;
            RegisterMethodTranslator(methodInfo, typeof(TMapping));
        }

        public void RegisterMethodTranslator(MethodInfo method, Type type)
        {
            // When the method is already mapped, the new translator type is never instantiated.
            if (this._methodTranslators.Where(i => i.Method == method).Count() == 0)
            {
                // The translator type needs a public parameterless constructor and must implement
                // IQueryMethodTranslator, or this line throws.
                IQueryMethodTranslator translator = (IQueryMethodTranslator)Activator.CreateInstance(type);
                this._methodTranslators.Add(new MethodQueryMapping(method, translator));
            }
        }

        public void RegisterPropertyTranslator<T, TMapping>(Expression<Func<T, object>> property) where TMapping : IQueryPropertyTranslator
        {
            PropertyInfo propertyInfo = property.GetMemberInfo() as PropertyInfo;
            RegisterPropertyTranslator(propertyInfo, typeof(TMapping));
        }

        public void RegisterPropertyTranslator(PropertyInfo property, Type type)
        {
            if (this._propertyTranslators.Where(i => i.Property == property).Count() == 0)
            {
                // One instance is created here and kept for every later lookup of this property.
                IQueryPropertyTranslator translator = (IQueryPropertyTranslator)Activator.CreateInstance(type);
                this._propertyTranslators.Add(new PropertyQueryMapping(property, translator));
            }
        }
    }
}
