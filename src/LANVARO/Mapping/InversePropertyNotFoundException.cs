using System;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Raised when a back reference from one type to another is expected but the property cannot be
    /// found.
    /// </summary>
    public class InversePropertyNotFoundException: MappingException
    {
        private InversePropertyNotFoundException() { }

        public InversePropertyNotFoundException(string propertyName, Type hostingType, Type owningType) 
            : this()
        {
            // All three values are shown in Message, so a null type makes reading Message throw.
            this.PropertyName = propertyName;
            this.HostingType = hostingType;
            this.OwningType = owningType;
        }

        /// <summary>
        /// Der gesuchte Property-Name der Rückreferenz
        /// </summary>
        public string PropertyName { private set; get; }
        
        /// <summary>
        /// Der Typ, von welchem die Rückverweisung erwartet wurde.
        /// </summary>
        public Type HostingType { private set; get; }

        /// <summary>
        /// Der Typ, welcher die Eigenschaft bereitstellen sollte
        /// </summary>
        public Type OwningType { private set; get; }

        /// <summary>
        /// The message text is a translated resource with placeholders 0 for the property name, 1
        /// for the hosting type and 2 for the owning type.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format(CALRIBEX.LANVARO.Resources.ApplicationTranslation.InversePropertyNotFoundException,
                    this.PropertyName, this.HostingType.AssemblyQualifiedName, this.OwningType.AssemblyQualifiedName);
            }
        }
    }
}
