/*
 * Filters a dynamic LINQ query. A single-valued path must equal the value, and a many-valued path
 * must contain it.
 */
using System;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using System.Linq;

namespace CALRIBEX.LANVARO.MQL
{
	public class EqualsOperator : IMQLOperator
	{
        public IQueryable ApplySingle(IQueryable query, Path path, object value)
        {

            // The value is bound as parameter @0 rather than pasted into the expression string.
            var where = $"{path} == @0";

            return query.Where(where, value);
        }

        public IQueryable ApplyMany(IQueryable query, Path path, object value)
        {
            var where = $"{path}.Contains(@0)";

            return query.Where(where, value);
        }
    }
}
