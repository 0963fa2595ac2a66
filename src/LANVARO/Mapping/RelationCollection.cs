/*
 * Builds the relation mappings of a model class by reflecting over its properties, storing each
 * under its ID and also indexing it by name. A static owner contributes its static properties and
 * any other owner its instance properties, public and non-public alike. Each property that
 * Relation.ValidateType accepts is passed to Relation.CreateMapping, and a null result is skipped.
 */
using System;
using System.Reflection;


namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Container class for property association mapping
    /// </summary>
    public class RelationCollection : IndexedDictionary<Guid, Relation>, IBrowsable<Relation>, IMappingCollection
    {
        private RelationCollection()
            : base()
        {
        }

        internal RelationCollection(Class owner)
            : this()
        {
            Configure(owner);
        }

        protected void Configure(Class owner)
        {
            PropertyInfo[] properties;
            if (owner.IsStatic)
            {
                properties = owner.Type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            }
            else
            {
                properties = owner.Type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            }

            foreach (PropertyInfo property in properties)
            {
                // Explicitly implemented interface properties have dotted names, such as an
                // interface name followed by the property name, and are left out.
                if (property.Name.Contains("."))
                {
                    continue;
                }

                MethodInfo getMethod = property.GetGetMethod(true);
                // A property with a static getter, or without a getter, is never mapped on an
                // instance owner.
                if (!owner.IsStatic && (getMethod == null || getMethod.IsStatic))
                {
                    continue;
                }

                if (Relation.ValidateType(property))
                {
                    Relation relation = Relation.CreateMapping(owner, property);
                    if (relation != null)
                    {
                        Add(relation.ID, relation);
                        // The name index is filled together with the ID key for each stored
                        // mapping, so every relation can be found either way.
                        AddIndex(relation.ID, relation.Name);
                    }
                }
            }

            return;
        }
    }

    public class RootRelationCollection : IndexedDictionary<Guid, Relation>, IBrowsable<Relation>, IMappingCollection
    {
        private RootRelationCollection()
            : base()
        {
        }

        internal RootRelationCollection(Class owner)
            : this()
        {
            Configure(owner);
        }

        protected void Configure(Class owner)
        {

            return;
        }
    }

}
