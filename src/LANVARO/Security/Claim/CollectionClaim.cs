/*
 * Checks a content pointer in stages and passes matching collections to a subclass predicate. The
 * type and collection-pointer checks return false first, so the store is queried only for pointers
 * that pass both.
 */
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.LANVARO.Security.Claim
{
    public abstract class CollectionClaim<T> : Claim<T>, IClaim
        where T : Model.IEntity

    {
        #region IClaim

        public bool CanApply(ContentPointer pointer)
        {
            if (!ReflectionHelper.Inherits(pointer.NavigationClass.ContentType, typeof(T)))
                return false;
            if (!pointer.IsCollectionPointer)
                return false;
            // The query goes through the secured entity store, and its result is cast to an
            // IQueryable of T before the subclass sees it.
            IQueryable<T> collection = (IQueryable<T>)Model.SecuredEntityStore.Query(pointer);
            return CanApply(collection);
        }

        #endregion IClaim

        #region Protected Methods

        protected abstract bool CanApply(IEnumerable<T> entity);

        #endregion Protected Methods
    }
}
