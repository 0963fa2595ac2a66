#region Using Directives

using System;
using System.Reflection;
using CALRIBEX.LANVARO.Model;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// A model item that a path can lead to: a class, one of its values or methods, or a
    /// parameter. Navigate takes one step by name; NavigateTo follows a whole path from here.
    /// </summary>
    public abstract class NavigatableItem : MetaMapping
    {
        protected NavigatableItem()
        {
        }

        internal NavigatableItem(Type typeInformation)
            : base(typeInformation)
        {
        }

        /// <summary>
        /// Both start true; the initializers run before Configure, so attributes can clear them.
        /// </summary>
        public bool CanRead { get; set; } = true;

        public bool CanWrite { get; set; } = true;

        public string Artwork { get; set; }

        public string ContextType { get; set; }

        public System.Collections.Generic.List<object> ContextTypeVariables { get; set; }

        public bool IsEntityType
        {
            get { return ContentType != null && ContentType.Inherits<IEntity>(); }
        }

        public bool IsPocoType
        {
            get { return ContentType != null && ContentType.Inherits<IPoco>(); }
        }

        /// <summary>
        /// Returns the item named by location inside this one; items without children throw
        /// PathNotFoundException.
        /// </summary>
        public virtual NavigatableItem Navigate(string location)
        {
            throw new PathNotFoundException(string.Format("{0}.{1}", Name, location));
        }

        /// <summary>
        /// Follows the path one name at a time; an empty path gives this item.
        /// </summary>
        public virtual NavigatableItem NavigateTo(Path path)
        {
            NavigatableItem current = this;
            foreach (var part in path.Parts)
            {
                current = current.Navigate(part);
            }
            return current;
        }

        public T NavigateTo<T>(Path path) where T : NavigatableItem
        {
            return NavigateTo(path) as T;
        }
    }
}
