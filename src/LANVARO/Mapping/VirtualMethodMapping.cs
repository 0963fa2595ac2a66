/*
 * Two method mappings that change only the flags Configure sets after the base configuration: one
 * for non-global methods, one for global methods that are never collection methods.
 */
using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
	public class VirtualMethodMapping : MethodMapping
	{
		internal VirtualMethodMapping(Class owner, MethodInfo methodInfo)
			: base(owner, methodInfo)
		{ }

		protected override void Configure(MethodInfo methodInfo)
		{
			base.Configure(methodInfo);

			IsGlobalMethod = false;
			// First throws when the method has no parameters.
			var parameter = methodInfo.GetParameters().First();
			// A first parameter whose type passes Inherits<IQueryable> makes this a non-instance
			// method.
			IsInstance = !parameter.ParameterType.Inherits<IQueryable>();
		}
	}

    public class VirtualGlobalMethodMapping : MethodMapping
    {
        internal VirtualGlobalMethodMapping(Class owner, MethodInfo methodInfo)
            : base(owner, methodInfo)
        { }

        protected override void Configure(MethodInfo methodInfo)
        {
            base.Configure(methodInfo);
            
            IsGlobalMethod = true;
        }

        public override bool IsCollectionMethod => false;
    }
}
