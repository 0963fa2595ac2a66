/*
 * Collects the mapped methods of a class into a dictionary keyed by ID, with a name index. It
 * scans public instance and static methods, including inherited statics, that carry
 * ModelMethodAttribute on the method itself. It wraps each kept method in a MethodMapping.
 */
namespace CALRIBEX.ASF.Mapping
{
    using CALRIBEX.ASF.Model.Attribute;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class MethodMappingCollection : IndexedDictionary<Guid, MethodMapping>, IMappingCollection
    {
        public MethodMappingCollection(Class owner)
        {
            this.Configure(owner);
        }
        
        protected void Configure(Class owner)
        {
            IEnumerable<MethodInfo> members = from i in owner.ContentType.GetMethods(BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                                              where i.IsDefined<ModelMethodAttribute>(false)
                                              select i;
            foreach (MethodInfo m in members)
            {
                // FlattenHierarchy pulls in static methods from base types, but a static method is
                // kept only when the content type itself declares it. Instance methods are kept
                // wherever they are declared.
                if (!m.IsStatic || (m.DeclaringType == owner.ContentType))
                {
                    MethodMapping mapping = new MethodMapping(owner, m);
                    if (mapping != null)
                    {
                        // The ID key and the name index are added together, so each mapping can be
                        // reached by either one.
                        this.Add(mapping.ID, mapping);
                        this.AddIndex(mapping.ID, mapping.Name);
                    }
                }
            }
        }
    }
}
