// Part of the stand-in storage adapter (see InMemoryAdapter.cs): queries over the stored objects
// read a member through a null reference as the member's default value, as a database reads
// NULL, instead of throwing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace InMemoryStorage
{
    internal class NullSafeQueryProvider : IQueryProvider
    {
        private readonly IQueryProvider _inner;

        public NullSafeQueryProvider(IQueryProvider inner)
        {
            _inner = inner;
        }

        public IQueryable CreateQuery(Expression expression)
        {
            var elementType = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IQueryable<>)).GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(NullSafeQuery<>).MakeGenericType(elementType), this, expression);
        }

        public IQueryable<T> CreateQuery<T>(Expression expression)
        {
            return new NullSafeQuery<T>(this, expression);
        }

        public object Execute(Expression expression)
        {
            return _inner.Execute(new NullSafeVisitor().Visit(expression));
        }

        public T Execute<T>(Expression expression)
        {
            return _inner.Execute<T>(new NullSafeVisitor().Visit(expression));
        }

        public IEnumerator<T> GetEnumerator<T>(Expression expression)
        {
            return _inner.CreateQuery<T>(new NullSafeVisitor().Visit(expression)).GetEnumerator();
        }
    }

    internal class NullSafeQuery<T> : IOrderedQueryable<T>
    {
        private readonly NullSafeQueryProvider _provider;

        public NullSafeQuery(NullSafeQueryProvider provider, Expression expression)
        {
            _provider = provider;
            Expression = expression;
        }

        public static IQueryable<T> Create(IEnumerable<T> items)
        {
            var source = items.AsQueryable();
            return new NullSafeQuery<T>(new NullSafeQueryProvider(source.Provider), Expression.Constant(source));
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public Expression Expression { get; private set; }

        public IQueryProvider Provider
        {
            get { return _provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _provider.GetEnumerator<T>(Expression);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Turns each member read and instance call on a reference into "x == null ? default : x.M".
    /// </summary>
    internal class NullSafeVisitor : ExpressionVisitor
    {
        private static Expression Guard(Expression instance, Expression access)
        {
            if (instance == null || instance.Type.IsValueType || instance is ConstantExpression)
            {
                return access;
            }
            return Expression.Condition(Expression.Equal(instance, Expression.Constant(null, instance.Type)), Expression.Default(access.Type), access);
        }

        protected override Expression VisitMember(MemberExpression node)
        {
            var instance = Visit(node.Expression);
            return Guard(instance, node.Update(instance));
        }

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            var instance = Visit(node.Object);
            return Guard(instance, node.Update(instance, Visit(node.Arguments)));
        }
    }
}
