/*
 * Builds and combines boolean expression trees over T. True and False give constant predicates,
 * while Or and And join two predicates with a short-circuit operator under the first one's
 * parameter.
 */
namespace System.Linq.Dynamic
{
    public static class PredicateBuilder
    {
        /// <summary>
        /// Seed for chaining And, since true &amp;&amp; p equals p; False seeds Or chains the same
        /// way.
        /// </summary>
        public static Expressions.Expression<Func<T, bool>> True<T>() { return f => true; }
        public static Expressions.Expression<Func<T, bool>> False<T>() { return f => false; }

        public static Expressions.Expression<Func<T, bool>> Or<T>(this Expressions.Expression<Func<T, bool>> expr1,
                                                            Expressions.Expression<Func<T, bool>> expr2)
        {
            // expr2 is invoked with expr1's parameters because its body refers to its own
            // parameter object, giving x => expr1Body || expr2(x).
            var invokedExpr = Expressions.Expression.Invoke(expr2, expr1.Parameters.Cast<Expressions.Expression>());
            return Expressions.Expression
                  .Lambda<Func<T, bool>>(Expressions.Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }
        public static Expressions.Expression<Func<T, bool>> And<T>(this Expressions.Expression<Func<T, bool>> expr1,
                                                             Expressions.Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expressions.Expression.Invoke(expr2, expr1.Parameters.Cast<Expressions.Expression>());
            return Expressions.Expression
                  .Lambda<Func<T, bool>>(Expressions.Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }
    }
}
