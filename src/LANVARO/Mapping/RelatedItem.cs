/*
 * Maps a property holding one related object. It tags itself as Relation, resolves the Class
 * mapping of its ContentType on each access, and forwards navigation to that mapping.
 */
using CALRIBEX.LANVARO.Model;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class RelatedItem : Relation, IRelatedMapping
    {
        protected RelatedItem()
        {
        }

        internal RelatedItem(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation)
        {
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            MappingType = MappingType.Relation;
        }

        public virtual Class Mapping
        {
            get
            {
                return ContentType.GetMapping();
            }
        }
        public override NavigatableItem Navigate(string location)
        {
            return Mapping.Navigate(location);
        }
    }
}
