/*
 * Base class for claims: a typed subclass decides whether it applies to an entity and fills a
 * coded policy builder, and the filled builder is returned as the policy.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.AccessPolicy;

namespace CALRIBEX.LANVARO.Security.Claim
{
    public abstract class Claim<T> : IClaim where T : IEntity
    {
        protected abstract bool CanApply(T instance);
        protected abstract void Set(CodedAccessPolicyBuilder<T> policy);

        public Type EntityType
        {
            get
            {
                return typeof(T);
            }
        }

        bool IClaim.CanApply(object instance)
        {
            if (instance == null) return false;
            var t = instance.GetType();
            // Checking the type before the cast means an object of another type gives false
            // instead of throwing.
            return (typeof(T) == t || t.Inherits<T>()) && CanApply((T)instance);
        }

        public IAccessPolicy GetPolicy()
        {
            // A new builder is created on each call, so Set runs every time a policy is requested.
            var policy = new CodedAccessPolicyBuilder<T>();
            Set(policy);

            return policy;
        }
    }
}
