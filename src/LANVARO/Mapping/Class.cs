#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Model.Attribute;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// The mapping of a model type: its properties, relations, model methods and interfaces, and
    /// the settings its mapping attributes give.
    /// </summary>
    public class Class : NavigatableItem
    {
        internal Class(Type type)
            : base(type)
        {
        }

        public bool IsStatic { get; set; }

        public bool IsAbstract { get; private set; }

        public bool IsPersistent { get; set; }

        /// <summary>
        /// True when one of its plain (non-entity) properties is searchable.
        /// </summary>
        public bool IsSearchable
        {
            get { return Properties.Any(i => !(i is EntityProperty) && i.IsSearchable); }
        }

        public bool GlobalSearch { get; set; }

        public PersistMode StoreMode { get; set; }

        public string StoreName { get; set; }

        public string QueryString { get; set; }

        public ModuleItem ModuleItem { get; set; }

        public PropertyCollection Properties { get; private set; }

        public RelationCollection Relations { get; private set; }

        public RootRelationCollection RootRelations { get; private set; }

        public MethodMappingCollection Methods { get; private set; }

        public InterfaceCollection Interfaces { get; private set; }

        /// <summary>
        /// The path of the property marked as default sort value, or null when there is none.
        /// </summary>
        public Path? SortPath
        {
            get
            {
                var property = Properties.FirstOrDefault(i => i.IsDefaultSortValue);
                if (property == null)
                {
                    return null;
                }
                return new Path(property.Name);
            }
        }

        protected override void Configure(Type t)
        {
            base.Configure(t);
            MappingType = MappingType.Class;
            IsStatic = t.IsAbstract && t.IsSealed;
            IsAbstract = t.IsAbstract && !t.IsSealed;
            ModuleItem = new ModuleItem();
            foreach (ChainedMappingAttribute item in t.GetCustomAttributesInChain<ChainedMappingAttribute>())
            {
                item.Apply(this);
            }
            foreach (InstanceMappingAttribute attribute in t.GetCustomAttributes<InstanceMappingAttribute>(false))
            {
                attribute.Apply(this);
            }
        }

        protected override void AfterConfigure(Type t)
        {
            Properties = new PropertyCollection(this);
            Relations = new RelationCollection(this);
            RootRelations = new RootRelationCollection(this);
            // Model methods are the public methods marked with a model method attribute.
            var methods = t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(i => i.IsDefined<ModelMethodAttribute>(true));
            Methods = new MethodMappingCollection(this, methods);
            Interfaces = new InterfaceCollection();
            Interfaces.Configure(t);
        }

        public IEnumerable<ValueItem> AllItems()
        {
            return Properties.Cast<ValueItem>().Concat(Relations);
        }

        public bool HasAttribute<T>() where T : System.Attribute
        {
            return ContentType.IsDefinedInChain<T>();
        }

        public Path GetFullPath()
        {
            return ContentType.GetPath();
        }

        public ContentPointer GetPointer()
        {
            return new ContentPointer(this);
        }

        public IEnumerable<Class> GetDerivedTypes(bool includeAbstract, bool applyUserAccessibility)
        {
            return MappingStore.GetDerivedTypes(this, includeAbstract, applyUserAccessibility);
        }

        /// <summary>
        /// A property, relation or model method of this class, by name in any casing.
        /// </summary>
        public override NavigatableItem Navigate(string location)
        {
            NavigatableItem result = Properties[location];
            if (result == null)
            {
                result = Relations[location];
            }
            if (result == null)
            {
                result = Methods[location];
            }
            if (result == null)
            {
                throw new PathNotFoundException(string.Format("{0}.{1}", Name, location));
            }
            return result;
        }

        /// <summary>
        /// Follows the path through the values of the instance. Without allowNull, missing
        /// collections along the way are created; a null value part way gives null.
        /// </summary>
        public object GetValue(object instance, Path path, bool allowNull = false)
        {
            object current = instance;
            Class mapping = this;
            foreach (var part in path.Parts)
            {
                if (current == null)
                {
                    return null;
                }
                var item = mapping.Navigate(part) as ValueItem;
                if (item == null)
                {
                    throw new PathNotFoundException(path.ToString());
                }
                current = item.GetValue(current, !allowNull);
                if (current != null)
                {
                    mapping = ReflectionHelper.IsCollection(current.GetType()) ? item.ContentType.GetMapping() : current.GetType().GetMapping();
                }
            }
            return current;
        }

        /// <summary>
        /// Sets the value at the end of the path on the object the rest of the path leads to.
        /// </summary>
        public void SetValue(object instance, Path path, object value)
        {
            ValueItem item;
            var owner = GetOwner(instance, path, out item);
            item.SetValue(owner, value);
        }

        /// <summary>
        /// The display text of the value at the end of the path.
        /// </summary>
        public string GetStringValue(object instance, Path path)
        {
            ValueItem item;
            var owner = GetOwner(instance, path, out item);
            if (owner == null)
            {
                return string.Empty;
            }
            // Relations and related items label their value; plain properties read it from the owner.
            return item is Relation || item is IRelatedMapping ? item.GetLabel(item.GetValue(owner)) : item.GetLabel(owner);
        }

        private object GetOwner(object instance, Path path, out ValueItem item)
        {
            var parts = path.Parts.ToList();
            if (parts.Count == 0)
            {
                throw new PathNotFoundException(path.ToString());
            }
            var owner = GetValue(instance, new Path(parts.Take(parts.Count - 1)), false);
            NavigatableItem mapping = owner == null ? this.NavigateTo(new Path(parts.Take(parts.Count - 1))) : owner.GetType().GetMapping();
            item = mapping.Navigate(parts.Last()) as ValueItem;
            if (item == null)
            {
                throw new PathNotFoundException(path.ToString());
            }
            return owner;
        }
    }
}
