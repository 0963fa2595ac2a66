#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Event;
using CALRIBEX.LANVARO.Sorter;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// The model of the application: the registered entity and poco types with their class
    /// mappings, the sorters that order them, the entity event listeners and the resource types
    /// that translate titles, descriptions and examples.
    /// </summary>
    public class ModelMapping
    {
        private Dictionary<Type, Class> _classes = new Dictionary<Type, Class>();
        private Dictionary<Type, Class> _unregistered = new Dictionary<Type, Class>();
        private List<ModelSorter> _sorters = new List<ModelSorter>();
        private List<IEntityEventListener> _eventListeners = new List<IEntityEventListener>();
        private List<EventProcessorMapping> _eventProcessors = new List<EventProcessorMapping>();
        private List<Type> _titleTranslations = new List<Type>();
        private List<Type> _descriptionTranslations = new List<Type>();
        private List<Type> _exampleTranslations = new List<Type>();

        public void RegisterType<T>() where T : IEntity
        {
            RegisterType(typeof(T));
        }

        public void RegisterPoco<T>() where T : IPoco
        {
            RegisterType(typeof(T));
        }

        public void RegisterType(Type type)
        {
            if (!_classes.ContainsKey(type))
            {
                _classes.Add(type, new Class(type));
            }
        }

        public void RegisterSorter<T>() where T : ModelSorter
        {
            RegisterSorter(typeof(T));
        }

        public void RegisterSorter(Type type)
        {
            if (!_sorters.Any(i => i.GetType() == type))
            {
                _sorters.Add((ModelSorter)Activator.CreateInstance(type));
            }
        }

        public void RegisterEventListener<T>() where T : IEntityEventListener, new()
        {
            if (!_eventListeners.Any(i => i.GetType() == typeof(T)))
            {
                _eventListeners.Add(new T());
            }
        }

        /// <summary>
        /// The listeners whose entity type the type is or derives from.
        /// </summary>
        public IEnumerable<IEntityEventListener> GetEventListeners(Type type)
        {
            return _eventListeners.Where(i => type.Inherits(i.EntityType));
        }

        /// <summary>
        /// Registers the processor that runs when the event of the name is raised on an entity of
        /// type T or a subtype.
        /// </summary>
        public void RegisterEventProcessor<T>(string name, IEventProcessor processor) where T : IEntity
        {
            _eventProcessors.Add(new EventProcessorMapping { Name = name, Type = typeof(T), Package = processor });
        }

        public IEnumerable<IEventProcessor> GetEventProcessors(Type type, string name)
        {
            return _eventProcessors.Where(i => i.Name == name && type.Inherits(i.Type)).Select(i => i.Package);
        }

        public void RegisterTitleTranslation<T>()
        {
            RegisterTitleTranslation(typeof(T));
        }

        public void RegisterTitleTranslation(Type type)
        {
            Register(_titleTranslations, type);
        }

        public void RegisterDescriptionTranslation(Type type)
        {
            Register(_descriptionTranslations, type);
        }

        private static void Register(List<Type> list, Type type)
        {
            if (!list.Contains(type))
            {
                list.Add(type);
                // Lookups made before this registration have cached the earlier list.
                Resources.ResourceManager.Reload();
            }
        }

        public IEnumerable<Type> GetTitleTranslationTypes()
        {
            return _titleTranslations;
        }

        public IEnumerable<Type> GetDescriptionTranslationTypes()
        {
            return _descriptionTranslations;
        }

        public IEnumerable<Type> GetExampleTranslationTypes()
        {
            return _exampleTranslations;
        }

        public string GetTitleTranslation(string key)
        {
            return Resources.ResourceManager.Title.GetResource(key);
        }

        public string GetDescriptionTranslation(string key)
        {
            return Resources.ResourceManager.Description.GetResource(key);
        }

        public string GetExampleTranslation(string key)
        {
            return Resources.ResourceManager.Example.GetResource(key);
        }

        public bool IsTypeLoaded(Type type)
        {
            return type != null && _classes.ContainsKey(type);
        }

        /// <summary>
        /// The mapping of a registered type; any other type gets a mapping of its own that is not
        /// part of the model, such as a component or a collection element.
        /// </summary>
        public Class GetMapping(Type type)
        {
            if (type == null)
            {
                return null;
            }
            if (_classes.ContainsKey(type))
            {
                return _classes[type];
            }
            lock (_unregistered)
            {
                if (!_unregistered.ContainsKey(type))
                {
                    _unregistered.Add(type, new Class(type));
                }
                return _unregistered[type];
            }
        }

        /// <summary>
        /// The registered class whose path ("{assembly}.{type}") the path is; null when there is
        /// none.
        /// </summary>
        public Class GetMapping(Path path)
        {
            return _classes.Values.FirstOrDefault(i => i.GetFullPath().Equals(path));
        }

        public Type GetType(Path path)
        {
            var mapping = GetMapping(path);
            return mapping == null ? null : mapping.ContentType;
        }

        /// <summary>
        /// The item a model path leads to: the class named by its first two parts, then the items
        /// the rest names.
        /// </summary>
        public NavigatableItem NavigateTo(Path path)
        {
            var parts = path.Parts.ToList();
            var mapping = GetMapping(new Path(parts.Take(2)));
            if (mapping == null)
            {
                throw new PathNotFoundException(path.ToString());
            }
            return mapping.NavigateTo(new Path(parts.Skip(2)));
        }

        /// <summary>
        /// The registered classes in the order the sorters give; with applyUserAccessibility, only
        /// those the current user may read.
        /// </summary>
        public IEnumerable<Class> GetModel(bool applyUserAccessibility)
        {
            var comparer = new ClassComparer(_sorters);
            IEnumerable<Class> result = _classes.Values
                .OrderBy(i => i, Comparer<Class>.Create(comparer.Compare))
                .ThenBy(i => i, Comparer<Class>.Create(DefaultComparer.Default.Compare))
                .ToList();
            if (applyUserAccessibility)
            {
                result = result.Where(i => Application.Current.User.CanRead(i.GetPointer()));
            }
            return result;
        }

        /// <summary>
        /// Orders the properties and relations of each registered class: by the sorter that
        /// names the class, else by name.
        /// </summary>
        public void Sort()
        {
            var comparer = new ClassComparer(_sorters);
            foreach (var mapping in _classes.Values)
            {
                IClassComparer classComparer = comparer.IsDefined(mapping.ContentType) ? comparer : (IClassComparer)DefaultComparer.Default;
                mapping.Properties.Sort(Comparer<Property>.Create(classComparer.Compare));
                mapping.Relations.Sort(Comparer<Relation>.Create(classComparer.Compare));
            }
        }

        /// <summary>
        /// Applies the data filters of the current user and of the item the pointer leads to.
        /// </summary>
        public IQueryable ApplyFilters(ContentPointer pointer, IQueryable query)
        {
            var filters = Application.Current.User.GetFilters(pointer).ToList();
            var item = pointer.NavigationMapping as ValueItem;
            if (item != null && item.Filter != null)
            {
                filters.Add(item.Filter);
            }
            foreach (var filter in filters.Where(i => i.CanApply(pointer)))
            {
                query = filter.Apply(pointer, query);
            }
            return query;
        }
    }
}
