/*
 * Collects the property mappings of a Class, keyed by ID with a name index. It takes static or
 * instance properties according to the owner's kind, public and non-public alike. Properties are
 * filtered before Property.CreateMapping builds each item.
 */
using System;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Mapping
{
    public class PropertyCollection : IndexedDictionary<Guid, Property>, IMappingCollection
    {
        private PropertyCollection()
        {
        }

        internal PropertyCollection(Class owner)
        {
            Configure(owner);
        }

        protected void Configure(Class owner)
        {
            PropertyInfo[] properties = null;
            if (owner.IsStatic)
            {
                properties = owner.Type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            }
            else
            {
                properties = owner.Type.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            }
            foreach (var propertyInfo in properties)
            {
                // Explicit interface implementations carry dotted names such as "IFoo.Bar", so
                // this check drops them.
                if (propertyInfo.Name.Contains("."))
                {
                    continue;
                }
                // A property without a getter, which cannot be read, is left out like a static one.
                var getMethod = propertyInfo.GetGetMethod(true);
                var type = Mapping.GetCorrectType(propertyInfo.PropertyType);

                // The getter test applies only to instance owners; for a static owner each static
                // property goes straight on to ValidateType.
                if (!owner.IsStatic && (getMethod == null || getMethod.IsStatic))
                {
                    continue;
                }

                // Properties whose type Property.ValidateType rejects get no mapping.
                if (!Property.ValidateType(propertyInfo))
                {
                    continue;
                }

                var item = Property.CreateMapping(owner, propertyInfo);
                Add(item.ID, item);
                AddIndex(item.ID, item.Name);
            }
        }
    }
}
