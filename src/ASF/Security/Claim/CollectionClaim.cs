using CALRIBEX.ASF.Model;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.ASF.Security.Claim
{
    public abstract class CollectionClaim<T> : Claim<T> , IClaim
        where T : IEntity
    {
        protected abstract bool CanApply(IEnumerable<T> entity);
        /// <summary>
        /// Sealed so the type and collection-pointer checks always run before a subclass sees the
        /// collection.
        /// </summary>
        public override sealed bool CanApply(ContentPointer pointer)
        {
            if(ReflectionHelper.Inherits(pointer.NavigationClass.ContentType, typeof(T)) == false) //Its not the correct type, so we cant apply
            {
                return false;
            }

            if (pointer.IsCollectionPointer == false)
                return false; //Its not a collection pointer, so we cant apply this claim.

            // The cast through object lets the query result be treated as IQueryable<T> once the
            // type check above has passed.
            var collection = (IQueryable<T>)(object)SecuredEntityStore.Query(pointer);
            return CanApply(collection);            
        }
    }
}
