/*
 * Typed base for query filters. Apply casts the untyped query to IQueryable<T> and passes it to
 * the subclass's ApplyInternal, returning the query untouched when the cast fails.
 */
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.DataFilter
{
    /// <summary>
    /// Used to determine if query has to be filtered on 
    /// </summary>
    public abstract class DataFilter<T> : IDataFilter
    {

        protected abstract IQueryable<T> ApplyInternal(ContentPointer pointer, IQueryable<T> baseQuery);

        public IQueryable Apply(ContentPointer pointer, IQueryable baseQuery)
        {
            var queryable = baseQuery as IQueryable<T>;
            if (queryable == null)
            {
                return baseQuery;
            }
            return ApplyInternal(pointer, queryable);
        }

        public bool CanApply(ContentPointer pointer)
        {
            // True when the content type of the pointer's navigation class inherits T.
            return ReflectionHelper.Inherits<T>(pointer.NavigationClass.ContentType);
        }
    }
}
