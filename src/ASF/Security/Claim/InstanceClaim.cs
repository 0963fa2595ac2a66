using CALRIBEX.ASF.Model;

namespace CALRIBEX.ASF.Security.Claim
{
    public abstract class InstanceClaim<T> : Claim<T> , IClaim
        where T : IEntity
    {
        protected abstract bool CanApply(T entity);

        /// <summary>
        /// Applies only to a stored pointer of type T that has an identifier and is not a
        /// collection of entities.
        /// </summary>
        public override sealed bool CanApply(ContentPointer pointer)
        {
            if(ReflectionHelper.Inherits(pointer.Mapping.ContentType, typeof(T)) == false) //Its not the correct type, so we cant apply
            {
                return false;
            }

            if(pointer.IsCollectionPointer && pointer.NavigationMapping.IsEntityType)
            {
                return false;   //The pointer is a collection pointer with entities defined
            }

            if(pointer.HasIdentifier && pointer.IsStored)
            {
                // The subclass receives whatever Load returns for this identifier.
                var entity = EntityStore.Load<T>(pointer.Identifier);
                return CanApply(entity);
            }
            return false;
        }
    }
}
