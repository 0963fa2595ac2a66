/*
 * Maps the identifier property of an entity class. Configure sets the mapping type to Identifier.
 */
using System.Reflection;
using CALRIBEX.ASF.Model;

namespace CALRIBEX.ASF.Mapping
{
    public class IdentifierProperty :
        Property
    {
        protected IdentifierProperty()
            : base()
        {
        }

        internal IdentifierProperty(Class owner, PropertyInfo propertyInfo)
            : base(owner, propertyInfo)
        {

        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            this.MappingType = MappingType.Identifier;
        }

        /// <summary>
        /// Always persistent, whatever the base class would report.
        /// </summary>
        public override bool IsPersistent
        {
            get
            {
                return true;
            }
        }
    }
}
