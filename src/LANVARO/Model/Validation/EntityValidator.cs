/*
 * Fluent validator for an entity: create it with EntityValidator.Create or the constructor, chain
 * checks, then read IsValid. IsValid starts true and each failing check sets it false; no check
 * sets it back, so one failure decides the result. Property checks take a lambda such as x =>
 * x.Address.City, which is turned into the path Address.City that ValueRetriever reads.
 */
using System;
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Model.Validation
{
    public abstract class EntityValidator
    {

        public static EntityValidator<T> Create<T>(T instance) where T : IEntity
        {
            return new EntityValidator<T>(instance);
        }
    }

    public class EntityValidator<T> : EntityValidator where T : IEntity
    {

        private T _entity;

        /// <summary>
        /// The lambda goes to the Lambda branch and recurses on its body. A boxing Convert is
        /// unwrapped, then the text after the first dot is kept, so x.Address.City gives
        /// Address.City.
        /// </summary>
        private static string GetPath(Expression expr)
        {
            if (expr is UnaryExpression)
            {
                expr = ((UnaryExpression)expr).Operand;
            }
            if (expr is MemberExpression || expr is ParameterExpression)
            {
                string e = expr.ToString();
                // With no dot, as for the bare parameter x, IndexOf gives -1 and the whole text x
                // is returned.
                int i = e.IndexOf('.');
                return e.Substring(i + 1);
            }
            else if (expr is LambdaExpression)
            {
                return GetPath(((LambdaExpression)expr).Body);
            }
            // Any other body shape, such as a method call, throws.
            throw new Exception("This expression cannot be evaluated. Cannot determine property location.");
        }

        public EntityValidator(T entity)
        {
            this._entity = entity;
            this.IsValid = true;
        }

        public bool IsValid
        {
            get;
            private set;
        }

        public EntityValidator<T> InstanceAndSubInstancesValid()
        {
            ValidationContext c = new ValidationContext();
            // The only difference from InstanceValid() is the true passed here.
            ValueRetriever.Validate(_entity, c, true);
            if (!c.IsValid)
            {
                IsValid = false;
            }
            return this;
        }

        public EntityValidator<T> InstanceValid()
        {
            ValidationContext c = new ValidationContext();
            ValueRetriever.Validate(_entity, c, false);
            if (!c.IsValid)
            {
                IsValid = false;
            }
            return this;
        }

        public EntityValidator<T> InstanceValid(Expression<Func<T, object>> path)
        {
            string p = GetPath(path);
            // Validates the value found at the path instead of the entity itself.
            object v = ValueRetriever.GetValue(_entity, p);
            ValidationContext c = new ValidationContext();
            ValueRetriever.Validate(v, c, false);
            if (!c.IsValid)
            {
                IsValid = false;
            }
            
            return this;
        }

        public EntityValidator<T> Required(Expression<Func<T, object>> path)
        {
            // A null entity fails without reading the path.
            if (_entity == null)
            {
                IsValid = false;
            }
            else
            {
				string p = GetPath(path);
				object v = ValueRetriever.GetValue(_entity, p);
                if (v == null)
                {
                    IsValid = false;
                }
                else if (v is string)
                {
                    if (String.IsNullOrEmpty(v.ToString()))
                    {
                        IsValid = false;
                    }
                }
            }
            return this;
        }

    }
}
