using System.Linq;

namespace CALRIBEX.LANVARO.MQL
{
    /// <summary>
    /// A comparison that MQL text can name, applied to the value at a path of each item.
    /// </summary>
    public interface IMQLOperator
    {
        /// <summary>
        /// For a path that leads to a single value.
        /// </summary>
        IQueryable ApplySingle(IQueryable query, Path path, object value);

        /// <summary>
        /// For a path that leads to a collection.
        /// </summary>
        IQueryable ApplyMany(IQueryable query, Path path, object value);
    }
}
