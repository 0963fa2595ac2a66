using CALRIBEX.ASF.Model;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// A special loader for PropertyParameterMapping objects and derivatives.
    /// </summary>
    public class PropertyParameterMappingCollection : IndexedDictionary<Guid, PropertyParameterMapping>
    {
        /// <summary>
        /// Initializes a new collection of property parameter mappings sourced from the specified owner.
        /// </summary>
        /// <param name="owner">The owner to source the property parameters from.</param>
        public PropertyParameterMappingCollection(MethodMapping owner)
        {
            this.Configure(owner);
        }

        /// <summary>
        /// Configures the object.
        /// </summary>
        /// <param name="owner">The owner to source the property parameters from.</param>
        protected void Configure(MethodMapping owner)
        {
            // Only enum, primary and entity parameter types get a mapping; parameters of any other
            // type are skipped without notice.
            foreach (ParameterInfo info in owner.MethodInfo.GetParameters())
            {
                Type ct = ReflectionHelper.GetCorrectType(info.ParameterType);

                // Enum is checked first, so an enum parameter becomes an EnumParameterMapping even
                // if IsPrimary would also accept its type.
                if (ct.IsEnum)
                {
                    EnumParameterMapping p = new EnumParameterMapping(owner, info);
                    // Add and AddIndex run as a pair, so each mapping can be found by ID and by
                    // Name.
                    this.Add(p.ID, p);
                    AddIndex(p.ID, p.Name);
                }
                else if (ReflectionHelper.IsPrimary(ct))
                {
                    PropertyParameterMapping p = new PropertyParameterMapping(owner, info);
                    this.Add(p.ID, p);
                    AddIndex(p.ID, p.Name);
                }
                else if (ReflectionHelper.Inherits<IEntity>(ct))
                {
                    EntityParameterMapping p = new EntityParameterMapping(owner, info);
                    this.Add(p.ID, p);
                    AddIndex(p.ID, p.Name);
                }

            }
        }

    }
}
