#region Using Directives

using System;
using System.Linq;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;

#endregion Using Directives

namespace CALRIBEX.LANVARO.MQL
{
    /// <summary>
    /// Applies MQL conditions of the form "{path} {operator} {value}", for example
    /// "Name equals Foo", to a query over the items the pointer leads to. The operators are those
    /// registered in the MQL mapping; the value is read as the type of the item at the path.
    /// </summary>
    public class MQLParser
    {
        private readonly ContentPointer _pointer;

        public MQLParser(ContentPointer pointer)
        {
            _pointer = pointer;
        }

        private MQLPart Parse(string mql)
        {
            var parts = (mql ?? string.Empty).Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                throw new QueryException(string.Format("'{0}' is not a valid condition", mql));
            }
            Path path = parts[0];
            var item = _pointer.NavigationClass.NavigateTo(path);
            var value = parts.Length > 2 ? ValueConverter.FromStringValue(item.ContentType, parts[2]) : null;
            return new MQLPart(path, parts[1], value);
        }

        public IQueryable Apply(IQueryable query, string[] mql)
        {
            foreach (var condition in mql ?? new string[0])
            {
                var part = Parse(condition);
                var op = Application.Current.Mapping.MQL.GetOperator(part.Operator);
                if (op == null)
                {
                    throw new QueryException(string.Format("The operator '{0}' is not known", part.Operator));
                }
                if (_pointer.NavigationClass.NavigateTo(part.Path) is RelatedCollectionBase)
                {
                    query = op.ApplyMany(query, part.Path, part.Value);
                }
                else
                {
                    query = op.ApplySingle(query, part.Path, part.Value);
                }
            }
            return query;
        }
    }
}
