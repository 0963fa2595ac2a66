using System.Linq;
using System.Linq.Dynamic.Core;

namespace CALRIBEX.LANVARO.Model.DataFilter
{
    /// <summary>
    /// Keeps the items of type T that a dynamic LINQ condition holds for; the parameters fill its
    /// @0, @1, ... placeholders.
    /// </summary>
    public class DLinqDataFilter<T> : DataFilter<T>
    {
        private readonly string _expression;
        private readonly object[] _parameters;

        public DLinqDataFilter(string expression, params object[] parameters)
        {
            _expression = expression;
            _parameters = parameters;
        }

        protected override IQueryable<T> ApplyInternal(ContentPointer pointer, IQueryable<T> baseQuery)
        {
            return baseQuery.Where(_expression, _parameters);
        }
    }
}
