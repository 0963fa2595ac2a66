#region Using Directives

using System;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;

#endregion Using Directives

namespace CALRIBEX.LANVARO
{
    /// <summary>
    /// Points into the model: a class, optionally one instance of it by identifier, and optionally
    /// a navigation path from there. Its text is "{class path}[/{identifier}][/{navigation path}]",
    /// for example "Example.Project/0f8fad5b-d9cb-469f-a165-70867728950e/Tasks"; a bare
    /// identifier is also parsed, by looking up the stored entity.
    /// </summary>
    public class ContentPointer
    {
        private bool? _isStored;

        public ContentPointer(Class mapping)
            : this(mapping, null, Path.Empty)
        {
        }

        public ContentPointer(Class mapping, Guid? identifier, Path navigationPath)
        {
            Mapping = mapping;
            HasIdentifier = identifier.HasValue;
            Identifier = identifier ?? Guid.Empty;
            NavigationPath = navigationPath;
            NavigationMapping = mapping.NavigateTo(navigationPath);
            // The class of the items at the path: navigation moves on to the related class at each
            // related item, and stays on the owner class for plain values and methods.
            NavigationClass = mapping;
            NavigatableItem current = mapping;
            foreach (var part in navigationPath.Parts)
            {
                current = current.Navigate(part);
                if (current is IRelatedMapping)
                {
                    NavigationClass = (current as IRelatedMapping).Mapping;
                }
            }
        }

        /// <summary>
        /// The class at the root of the pointer.
        /// </summary>
        public Class Mapping { get; private set; }

        public Guid Identifier { get; private set; }

        public bool HasIdentifier { get; private set; }

        /// <summary>
        /// Points at a new instance that has no identifier yet.
        /// </summary>
        public bool IsEmptyIdentifier
        {
            get { return HasIdentifier && Identifier == Guid.Empty; }
        }

        /// <summary>
        /// The identifier belongs to a stored instance.
        /// </summary>
        public bool IsStored
        {
            get
            {
                if (!_isStored.HasValue)
                {
                    _isStored = HasIdentifier && !IsEmptyIdentifier && EntityStore.Exists(Identifier);
                }
                return _isStored.Value;
            }
        }

        public Path NavigationPath { get; private set; }

        public bool HasNavigationPath
        {
            get { return !NavigationPath.IsEmpty; }
        }

        /// <summary>
        /// The item at the navigation path; the root class when there is no path.
        /// </summary>
        public NavigatableItem NavigationMapping { get; private set; }

        public Class NavigationClass { get; private set; }

        public Type ContentType
        {
            get { return NavigationMapping.ContentType; }
        }

        public MappingType MappingType
        {
            get { return NavigationMapping.MappingType; }
        }

        /// <summary>
        /// Points at a set of instances: all instances of the class, or a collection reached by
        /// the navigation path.
        /// </summary>
        public bool IsCollectionPointer
        {
            get
            {
                if (!HasNavigationPath)
                {
                    return !HasIdentifier;
                }
                return NavigationMapping is RelatedCollectionBase || (NavigationMapping.Type != null && NavigationMapping.Type.Inherits<IQueryable>());
            }
        }

        /// <summary>
        /// The same place in the model, for the instance with the given identifier.
        /// </summary>
        public ContentPointer GetPointer(Guid identifier)
        {
            return new ContentPointer(Mapping, identifier, NavigationPath);
        }

        /// <summary>
        /// The place the path leads to from here.
        /// </summary>
        public ContentPointer GetPointer(Path path)
        {
            return new ContentPointer(Mapping, HasIdentifier ? (Guid?)Identifier : null, new Path(NavigationPath.Parts.Concat(path.Parts)));
        }

        public static ContentPointer Parse(string text)
        {
            var segments = (text ?? string.Empty).Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
            {
                throw new PathNotFoundException(text);
            }

            Class mapping;
            Guid? identifier = null;
            int index = 1;
            Guid id;
            if (Guid.TryParse(segments[0], out id))
            {
                if (!EntityStore.Exists(id))
                {
                    throw new PathNotFoundException(text);
                }
                mapping = EntityStore.GetStoreType(EntityStore.Load(id).GetType()).GetMapping();
                identifier = id;
            }
            else
            {
                mapping = Application.Current.Mapping.Model.GetMapping(new Path(segments[0]));
                if (mapping == null)
                {
                    throw new PathNotFoundException(text);
                }
                if (segments.Length > 1 && Guid.TryParse(segments[1], out id))
                {
                    identifier = id;
                    index = 2;
                }
            }
            var navigationPath = new Path(segments.Skip(index).SelectMany(i => i.Split('.')));
            return new ContentPointer(mapping, identifier, navigationPath);
        }

        public override string ToString()
        {
            var result = Mapping.GetFullPath().ToString();
            if (HasIdentifier)
            {
                result = result + "/" + Identifier;
            }
            if (HasNavigationPath)
            {
                result = result + "/" + NavigationPath;
            }
            return result;
        }
    }
}
