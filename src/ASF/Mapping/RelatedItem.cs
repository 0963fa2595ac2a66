using System.Reflection;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.Attribute;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// A mapping describing a relation of the instance to within a scoped context as a related value item.
    /// </summary>
    public class RelatedItem : Relation, IRelatedMapping
    {
        #region Constructors
        protected RelatedItem() { }

        internal RelatedItem(Class owner, PropertyInfo propertyInformation) : base (owner, propertyInformation) { }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            this.MappingType = MappingType.Relation;
            
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the ModelMapping the related entity.
        /// </summary>
        public virtual Class Mapping
        {
            // Looked up from ContentType on every read and not cached.
            get { return this.ContentType.GetMapping(); }
        }
        #endregion Properties

        // Interface Members
        public override NavigatableItem Navigate(string location)
        {
            // Navigation passes through to the related class's mapping.
            return this.Mapping.Navigate(location);
        }
    }
}
