/*
 * An exception raised when the inverse property of a relation cannot be found. It records the
 * property name, the hosting type and the owning type.
 */
using System;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    public class InversePropertyNotFoundException :
        MappingException
    {
        /// <summary>
        /// Private, so every instance carries all three values. They are set only in the public
        /// constructor.
        /// </summary>
        private InversePropertyNotFoundException() : base() { }
        public InversePropertyNotFoundException(string propertyName, Type hostingType, Type owningType)
            : this()
        {
            this.PropertyName = propertyName;
            this.HostingType = hostingType;
            this.OwningType = owningType;
        }

        public string PropertyName { get; private set; }
        public Type HostingType { get; private set; }
        public Type OwningType { get; private set; }

        public override string Message
        {
            get
            {
                // Fills a localized template with the property name and the assembly-qualified
                // names of both types.
                return string.Format(ApplicationTranslation.InversePropertyNotFoundException, PropertyName, HostingType.AssemblyQualifiedName, OwningType.AssemblyQualifiedName);
            }
        }
    }
}
