/*
 * Maps extension methods onto MethodMapping. ExtensionMethodMapping marks a method as non-global
 * and sets IsInstance from its first (extended) parameter, while GlobalExtensionMethodMapping
 * marks it global and never a collection method. Both run base.Configure first and then overwrite
 * its flags.
 */
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class ExtensionMethodMapping : MethodMapping
    {

        internal ExtensionMethodMapping(Class owner, MethodInfo methodInfo) : base(owner, methodInfo)
        {

        }
        protected override void Configure(MethodInfo methodInfo)
        {

            base.Configure(methodInfo);

            IsGlobalMethod = false;

            // First() throws InvalidOperationException for a method with no parameters.
            var  firstParameter = methodInfo.GetParameters().First();

            IsInstance = !ReflectionHelper.Inherits<System.Linq.IQueryable>(firstParameter.ParameterType);

        }
    }

    public class GlobalExtensionMethodMapping: MethodMapping
    {
        internal GlobalExtensionMethodMapping(Class owner, MethodInfo methodInfo): base(owner, methodInfo)
        {
        }

        protected override void Configure(MethodInfo methodInfo)
        {
            base.Configure(methodInfo);
            IsGlobalMethod = true;
        }

        public override bool IsCollectionMethod
        {
            get
            {
                return false;
            }
        }
    }
}
