/*
 * Fluent validator for one entity: each check clears IsValid when it fails and returns the same
 * validator, so checks can be chained. IsValid starts true and is never set back to true, so one
 * failed check keeps the result false. Property paths come from lambdas, which GetPath reduces to
 * a dotted string that ValueRetriever.GetValue reads from the entity.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Linq.Expressions;
namespace CALRIBEX.ASF.Model.Validation
{
    public abstract class EntityValidator
    {
        /// <summary>
        /// Static factory, so T is inferred from the argument.
        /// </summary>
        public static EntityValidator<T> Create<T>(T instance) where T : IEntity
        {
            return new EntityValidator<T>(instance);
        }
    }

    public class EntityValidator<T> : EntityValidator
        where T : IEntity
    {
        T _entity;

        /// <summary>
        /// For x =&gt; x.Age on an int property, the body is a Convert node around x.Age.
        /// Unwrapping it gives x.Age, and dropping the text up to the first dot gives Age; x =&gt;
        /// x.Address.City gives Address.City. Any other kind of expression throws.
        /// </summary>
        static string GetPath(Expression expr)
        {
            if (expr is UnaryExpression)
            {
                expr = (expr as UnaryExpression).Operand;
            }

            if (expr is MemberExpression || expr is ParameterExpression)
            {
                var s = expr.ToString();
                var i = s.IndexOf('.');

                // A bare parameter such as x has no dot, so IndexOf returns -1 and Substring(0)
                // returns the whole text.
                return s.Substring(i + 1);
            }
            else if (expr is LambdaExpression)
            {
                return GetPath((expr as LambdaExpression).Body);
            }

            throw new Exception("This expression cannot be evaluated. Cannot determine property location.");
        }

        public EntityValidator(T entity) : base()
        {
            _entity = entity;
            IsValid = true;
        }

        public bool IsValid { get; private set; }

        public EntityValidator<T> InstanceAndSubInstancesValid()
        {
            var context = new ValidationContext();
            // The two whole-instance checks differ only in the flag passed to Validate: true here,
            // false in InstanceValid.
            ValueRetriever.Validate(_entity, context, true);

            if (!context.IsValid)
            {
                IsValid = false;
            }

            return this;
        }

        public EntityValidator<T> InstanceValid()
        {
            var context = new ValidationContext();
            ValueRetriever.Validate(_entity, context, false);

            if (!context.IsValid)
            {
                IsValid = false;
            }

            return this;
        }

        public EntityValidator<T> InstanceValid(Expression<Func<T, object>> path)
        {
            var s = EntityValidator<T>.GetPath(path);
            var o = ValueRetriever.GetValue(_entity, s);

            var context = new ValidationContext();
            ValueRetriever.Validate(o, context, false);

            if (!context.IsValid)
            {
                IsValid = false;
            }

            return this;
        }

        /// <summary>
        /// The check fails on a null entity, a null value or an empty string; a string of spaces
        /// passes.
        /// </summary>
        public EntityValidator<T> Required(Expression<Func<T, object>> path)
        {
            if (_entity == null)
            {
                IsValid = false;
            }
            else
            {
                var s = EntityValidator<T>.GetPath(path);
                var o = ValueRetriever.GetValue(_entity, s);

                if (o == null)
                {
                    IsValid = false;
                }
                else if (o is string && string.IsNullOrEmpty(o.ToString()))
                {
                    IsValid = false;
                }
            }

            return this;
        }
    }
}
