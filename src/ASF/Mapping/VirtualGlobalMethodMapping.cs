/*
 * A method mapping flagged as global, which never reports itself as a collection method.
 */
namespace CALRIBEX.ASF.Mapping
{
    using System.Reflection;

    public class VirtualGlobalMethodMapping : MethodMapping
    {
        internal VirtualGlobalMethodMapping(Class owner, MethodInfo methodInfo)
            : base(owner, methodInfo)
        {
        }

        protected override void Configure(MethodInfo methodInfo)
        {
            base.Configure(methodInfo);
            // This is set after base.Configure, so it replaces any value the base setup assigned.
            this.IsGlobalMethod = true;
        }

        /// <summary>
        /// Always false, whatever the method's signature.
        /// </summary>
        public override bool IsCollectionMethod
        {
            get
            {
                return false;
            }
        }
    }
}
