#region Using Directives

using System;
using System.Reflection;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// A collection of related entities or components.
    /// </summary>
    public class RelatedCollection : RelatedCollectionBase, IRelatedMapping
    {
        protected RelatedCollection()
        {
        }

        public RelatedCollection(Class owner, PropertyInfo propertyInformation)
            : base(owner, propertyInformation)
        {
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            MappingType = MappingType.RelatedCollection;
        }

        public Class Mapping
        {
            get { return ContentType.GetMapping(); }
        }

        public override NavigatableItem Navigate(string location)
        {
            return Mapping.Navigate(location);
        }

        /// <summary>
        /// Removes the value from the collection of the instance; createDefault creates a missing
        /// collection first, otherwise a missing collection leaves nothing to remove.
        /// </summary>
        protected internal void DoRemoveValue(object instance, object value, bool createDefault)
        {
            if (value == null) return;
            object list = GetValue(instance, createDefault);
            if (list == null) return;
            var method = list.GetType().GetMethod("Remove", new Type[] { ContentType });
            try
            {
                method.Invoke(list, new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        public override void RemoveValue(object instance, object value)
        {
            DoRemoveValue(instance, value, true);
        }
    }
}
