/*
 * Builds a set of MethodMapping objects for one Class from a list of reflected methods, keyed by
 * ID and indexed by name, and fills itself from the constructor.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
namespace CALRIBEX.LANVARO.Mapping
{
    public class MethodMappingCollection : IndexedDictionary<Guid, MethodMapping>, IMappingCollection
    {
        public MethodMappingCollection(Class owner, IEnumerable<MethodInfo> methods)
        {
            this.Configure(owner, methods);
        }

        protected void Configure(Class owner, IEnumerable<MethodInfo> methods)
        {
			
            foreach (MethodInfo method in methods)
            {

                // Instance methods are always kept, and static methods only when declared directly
                // on owner.ContentType.
                if (!method.IsStatic || method.DeclaringType == owner.ContentType)
                {
				    MethodMapping mapping = new MethodMapping(owner,method);
                
                    if (mapping != null)
                    {
                        this.Add(mapping.ID, mapping);
                        // Adds a name lookup that points at the same ID key.
                        this.AddIndex(mapping.ID, mapping.Name);
                    }
                }
            }
        }

        

    }
}
