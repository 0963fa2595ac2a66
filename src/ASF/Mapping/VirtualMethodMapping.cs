/*
 * A non-global method mapping whose first parameter decides whether it acts on one instance or on
 * a queryable set.
 */
namespace CALRIBEX.ASF.Mapping
{
    using System.Linq;
    using System.Reflection;

    public class VirtualMethodMapping : MethodMapping
    {
        internal VirtualMethodMapping(Class owner, MethodInfo methodInfo)
            : base(owner, methodInfo)
        {
        }

        protected override void Configure(MethodInfo methodInfo)
        {
            base.Configure(methodInfo);
            this.IsGlobalMethod = false;
            ParameterInfo[] parameters = methodInfo.GetParameters();
            // First throws when the method has no parameters, so a mapped method needs at least
            // one. A first parameter whose type Inherits reports as IQueryable makes IsInstance
            // false; any other type makes it true.
            ParameterInfo parameter = parameters.First<ParameterInfo>();
            this.IsInstance = !parameter.ParameterType.Inherits<IQueryable>();
        }
    }
}
