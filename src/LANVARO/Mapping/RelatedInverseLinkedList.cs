/*
 * Maps a collection whose items hold a link back to the owner, and keeps both sides in step when
 * links are removed. RemoveAssociation clears the back link on each item. RemoveValue removes one
 * item from this side and then from the other side, either through a collection or by setting a
 * single reference to null. The mapping is writable and not sortable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class RelatedInverseLinkedList : RelatedCollection
    {
        public override bool IsSortable
        {
            get
            {
                return false;
            }
        }

        protected RelatedInverseLinkedList()
        {
        }

        internal RelatedInverseLinkedList(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation)
        {
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            CanWrite = true;
        }

        public virtual void RemoveAssociation(object instance)
        {
            var items = GetValue(instance) as IEnumerable;
            // Only the items' side is cleared here; the items themselves stay in this instance's
            // collection.
            foreach (var value in items)
            {
                if (RelatedProperty is RelatedCollection)
                {
                    (RelatedProperty as RelatedCollection).DoRemoveValue(value, instance, true);
                }
                else
                {
                    RelatedProperty.DoSetValue(value, null);
                }
            }
        }

        public override void RemoveValue(object instance, object value)
        {
            if (value == null) return;
            // This side is updated first, then the item's link back to the instance is removed or
            // set to null.
            DoRemoveValue(instance, value, true);
            if (RelatedProperty is RelatedCollection)
            {
                (RelatedProperty as RelatedCollection).DoRemoveValue(value, instance, true);
            }
            else
            {
                RelatedProperty.SetValue(value, null);
            }
        }
    }
}
