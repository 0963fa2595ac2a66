/*
 * Decides whether an instance claim applies to a pointer. The mapping's content type must inherit
 * T, and pointers into entity collections are refused. Otherwise a stored, identified entity is
 * loaded for the subclass check.
 */
using System.Reflection;

namespace CALRIBEX.LANVARO.Security.Claim
{
    public abstract class InstanceClaim<T> : Claim<T>, IClaim
        where T : Model.IEntity

    {
        #region IClaim

        public bool CanApply(ContentPointer pointer)
        {
            if (!ReflectionHelper.Inherits(pointer.Mapping.ContentType, typeof(T)))
                return false;
            // Pointers into entity collections are refused here.
            if (pointer.IsCollectionPointer && pointer.NavigationMapping.IsEntityType) //secured entities cannot have entities
                return false;
            // New or unidentified content has nothing to load, so it falls through to false.
            // Loading uses the plain entity store, unlike the secured store query in the
            // collection claim.
            if (pointer.HasIdentifier && pointer.IsStored)
            {
                T entity = (T)Model.EntityStore.Load(pointer.Identifier);
                return CanApply(entity);
            }
            return false;
        }

        #endregion IClaim

        #region Protected Methods

        protected abstract override bool CanApply(T entity);

        #endregion Protected Methods
    }
}
