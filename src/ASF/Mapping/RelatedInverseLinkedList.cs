using System.Reflection;
using CALRIBEX.ASF.Model.Attribute;
using CALRIBEX.ASF.Model;
using System.Collections;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// Describes a collection where the values of the property have an Inverse Association in the related class.
    /// </summary>
    public class RelatedInverseLinkedList : RelatedCollection
    {
        /// <summary>
        /// This implementation is not sortable.
        /// </summary>
        public override bool IsSortable
        {
            get
            {
                return false;
            }
        }

        #region Constructors
        protected RelatedInverseLinkedList() { }

        internal RelatedInverseLinkedList(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation) { }


        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            this.CanWrite = true;

        }

        #endregion Constructors




        #region Value Manipulation

        /// <summary>
        /// Removes and associations that pertain to the instance, where no other item's a part of the list.
        /// </summary>
        /// <param name="instance"></param>
        public virtual void RemoveAssociation(object instance)
        {
            object list = this.GetValue(instance);

            // Every item's back-reference is cleared; this list itself is left unchanged.
            foreach (object item in (list as IEnumerable))
            {
                if (this.RelatedProperty is RelatedCollection)
                    (this.RelatedProperty as RelatedCollection).DoRemoveValue(item, instance, true);
                else
                    this.RelatedProperty.DoSetValue(item, null);
            }
        }

        /// <summary>
        /// Removes a value and it's association to the instance, (it's easier, because we have the related property, but just to be save, this is it.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="value"></param>
        public override void RemoveValue(object instance, object value)
        {
            if (value == null)
                return;

            // The local side is removed first, then the inverse side, so both ends drop the link.
            this.DoRemoveValue(instance, value, true);
            if (this.RelatedProperty is RelatedCollection)
                (this.RelatedProperty as RelatedCollection).DoRemoveValue(value, instance, true);
            else
                this.RelatedProperty.SetValue(value, null);
        }

        #endregion Value Manipulation
    }

}
