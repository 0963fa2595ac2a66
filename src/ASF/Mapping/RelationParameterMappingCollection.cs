/*
 * Builds a mapping for each parameter of the owner's method whose corrected type is not primary.
 * Mappings are keyed by ID and indexed by name, and an optional leading parameter is skipped.
 */
using CALRIBEX.ASF.Model;
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// A special loader for RelationParameterMapping objects.
    /// </summary>
    public class RelationParameterMappingCollection : IndexedDictionary<Guid, RelatedItemParameterMapping>
    {
        public RelationParameterMappingCollection(MethodMapping owner)
        {
            this.Configure(owner);
        }

        /// <summary>
        /// Configures the object.
        /// </summary>
        /// <param name="owner">The owner to source the property parameters from.</param>
        protected void Configure(MethodMapping owner)
        {
            // For extension or collection methods that are not global, this flag skips the first
            // parameter, then clears itself after that one use.
            bool autoIndex = (owner.IsExtension || owner.IsCollectionMethod) && !owner.IsGlobalMethod;
            foreach (ParameterInfo info in owner.MethodInfo.GetParameters())
            {
                if (autoIndex)
                {
                    autoIndex = false;
                    continue;
                }
                Type ct = ReflectionHelper.GetCorrectType(info.ParameterType);

                // Primary-typed parameters get no mapping in this collection.
                if (!ReflectionHelper.IsPrimary(ct))
                {
                    RelatedItemParameterMapping p = RelatedItemParameterMapping.CreateMapping(owner, info);
                    this.Add(p.ID, p);
                    AddIndex(p.ID, p.Name);
                }

            }
        }
    }
}
