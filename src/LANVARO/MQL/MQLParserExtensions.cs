/*
 * Adds a Where overload that builds an MQLParser for the content pointer and applies the given MQL
 * strings to an IQueryable.
 */
using CALRIBEX.LANVARO.Model;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;

namespace CALRIBEX.LANVARO.MQL
{
	public static class MQLParserExtensions
	{
		public static IQueryable Where(this IQueryable query, ContentPointer pointer, params string[] mql)
		{

            var parser = new MQLParser(pointer);

			return parser.Apply(query, mql);
		}
	}
}
