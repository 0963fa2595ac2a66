using CALRIBEX.LANVARO.Model;
using System;
using System.Reflection;

namespace System.Linq.Expressions
{
    /// <summary>
    /// Class providing extensions for expressions to cope with interpreting e.g. MemberExpression to get the absolute path.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Evaluate an expression
        /// </summary>
        /// <param name="expr">The expression to interpret</param>
        /// <returns></returns>
        public static MemberInfo GetMemberInfo(this Expression expr)
        {
            if (expr is UnaryExpression)
            {
                expr = (expr as UnaryExpression).Operand;
            }
            // A method call gives the called method, and member access gives the property or
            // field; a conversion is unwrapped first.
            if (expr is MethodCallExpression)
            {
                return (expr as MethodCallExpression).Method;
            }
            else if (expr is MemberExpression)
            {
                return (expr as MemberExpression).Member;
            }
            else if (expr is LambdaExpression)
            {
                return (expr as LambdaExpression).Body.GetMemberInfo();
            }
            throw new Exception("This expression cannot be evaluated. Cannot determine property location.");
        }
        /// <summary>
        /// Evaluate an expression and determine the path
        /// </summary>
        /// <param name="expr">The expression to interpret</param>
        /// <returns></returns>
        public static string GetPath(this Expression expr)
        {
            if (expr is UnaryExpression)
            {
                expr = (expr as UnaryExpression).Operand;
            }
            if (expr is MemberExpression || expr is ParameterExpression)
            {
                // The parameter prefix is removed from the text form. For example,
                // "x.Address.City" gives "Address.City".
                string exprText = expr.ToString();
                int index = exprText.IndexOf('.');
                return exprText.Substring(index + 1);
            }
            else if (expr is MethodCallExpression)
            {
                string exprText = expr.ToString();
                int index = exprText.IndexOf('.') + 1;
                int indexEnd = exprText.IndexOf('(');
                // For a static call with no dot before the parenthesis, the text is taken from the
                // start.
                if (indexEnd < index)
                {
                    index = 0;
                }
                // "x.Items.Count()" gives "Items.Count".
                return exprText.Substring(index, indexEnd - index);
            }
            else if (expr is LambdaExpression)
            {
                return GetPath((expr as LambdaExpression).Body);
            }

            throw new Exception("This expression cannot be evaluated. Cannot determine property location.");
        }
        /// <summary>
        /// Gets the value from an expression applied to an instance object
        /// </summary>
        /// <param name="expr">The expression to evaluate</param>
        /// <param name="instance">The object to map the expression on to</param>
        /// <returns>The value resolved from the expression</returns>
        public static object GetValue(this Expression expr, object instance)
        {
            // The path is resolved against the instance by name, so the expression itself is never
            // compiled.
            var path = expr.GetPath();
            return ValueRetriever.GetValue(instance, path);
        }
    }
}
