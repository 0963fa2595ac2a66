/*
 * Base class for claims on entities of type T: a subclass decides through CanApply whether a
 * content pointer is covered, and fills a new CodedAccessPolicyBuilder in Set; GetPolicy then
 * returns that builder.
 */
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Security.AccessPolicy;

namespace CALRIBEX.ASF.Security.Claim
{
    public abstract class Claim<T> : IClaim
        where T : IEntity
    {
        public abstract bool CanApply(ContentPointer pointer);
        protected abstract void Set(CodedAccessPolicyBuilder<T> policy);
        public IAccessPolicy GetPolicy()
        {
            CodedAccessPolicyBuilder<T> policy = new CodedAccessPolicyBuilder<T>();
            Set(policy);
            return policy;
        }
    }
}
