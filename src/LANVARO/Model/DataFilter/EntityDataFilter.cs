/*
 * Same typed query-filter pattern as DataFilter<T>, limited to entity types: non-matching queries
 * pass through unchanged and others go to ApplyInternal.
 */
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.DataFilter
{
    /// <summary>
    /// Used to determine if query has to be filtered on 
    /// </summary>
    public abstract class EntityDataFilter<T> : IDataFilter where T : IEntity
    {

		protected abstract IQueryable<T> ApplyInternal(ContentPointer pointer, IQueryable<T> baseQuery);

        public IQueryable Apply(ContentPointer pointer, IQueryable baseQuery)
        {
            var queryable = baseQuery as IQueryable<T>;
            // A query over another element type is returned as is, so the filter has no effect
            // instead of throwing.
            if (queryable == null)
            {
                return baseQuery;
            }
			return ApplyInternal(pointer, queryable);
        }

        public bool CanApply(ContentPointer pointer)
        {
            return ReflectionHelper.Inherits<T>(pointer.NavigationClass.ContentType);
        }
    }
}
