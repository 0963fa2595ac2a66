using System.Reflection;
using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Describes the property that identifies a record.
    /// </summary>
    public class IdentifierProperty : Property
    {
        protected IdentifierProperty()
        {
        }

        internal IdentifierProperty(Class owner, PropertyInfo propertyInfo)
            : base(owner, propertyInfo)
        {
        }

        /// <summary>
        /// Konfiguriert das Attribut anhand einer bestimmten Reflektion.
        /// </summary>
        /// <param name="t">Eine Referenz zu einer Funktion, in der zusätzliche Einstellungen vorgenommen werden können.</param>
        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            // Set after base.Configure so that the identifier mapping type replaces the one the
            // base assigned.
            this.MappingType = MappingType.Identifier;
        }

        /// <summary>
        /// Identifiers are always persistent, whatever the base class would decide.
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
