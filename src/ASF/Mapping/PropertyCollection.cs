using CALRIBEX.ASF.Model;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// Standard collection class for properties.
    /// </summary>
    public class PropertyCollection : IndexedDictionary<Guid, Property>, IMappingCollection
    {
        /// <summary>
        /// Hidden constructor to clarify to configuration options.
        /// </summary>
        private PropertyCollection() { }

        /// <summary>
        /// Constructs a new collection.
        /// </summary>
        internal PropertyCollection(Class owner)
        {
            this.Configure(owner);
        }

        /// <summary>
        /// Configures the collection.
        /// </summary>
        protected void Configure(Class owner)
        {
            PropertyInfo[] properties = null;
            if (owner.IsStatic)
            {
                // A static owner maps only static properties, and an instance owner only instance
                // properties; both public and non-public ones are read.
                properties = owner.Type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            }
            else
            {
                properties = owner.Type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }

            foreach (PropertyInfo info in properties)
            {
                // Skips names that contain a dot, such as explicit interface implementations.
                if (!info.Name.Contains("."))
                {
                    // GetGetMethod(true) returns null for a property with no getter, which an
                    // instance owner leaves out like a static one.
                    System.Reflection.MethodInfo getter = info.GetGetMethod(true);
                    Mapping.GetCorrectType(info.PropertyType);
                    if(owner.IsStatic || (getter != null && !getter.IsStatic))
                    {
                        // Types rejected by ValidateType are left to be mapped as relations.
                        if (Property.ValidateType(info))
                        {
                            // Add the untyped Property value option.
                            Property p = Property.CreateMapping(owner, info);
                            this.Add(p.ID, p);
                            AddIndex(p.ID, p.Name);
                        }
                    }
                }
            }
        }

    }
}
