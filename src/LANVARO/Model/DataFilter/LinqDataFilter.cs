using System;
using System.Linq;
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Model.DataFilter
{
    /// <summary>
    /// Keeps the items of type T for which the predicate holds.
    /// </summary>
    public class LinqDataFilter<T> : DataFilter<T>
    {
        private readonly Expression<Func<T, bool>> _predicate;

        public LinqDataFilter(Expression<Func<T, bool>> predicate)
        {
            _predicate = predicate;
        }

        protected override IQueryable<T> ApplyInternal(ContentPointer pointer, IQueryable<T> baseQuery)
        {
            return baseQuery.Where(_predicate);
        }
    }
}
