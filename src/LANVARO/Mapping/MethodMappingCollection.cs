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
			
            foreach (MethodInfo mi in methods)
            {

                // Static methods are kept only when declared on the owner's content type; instance
                // methods are always kept.
                if (!mi.IsStatic || mi.DeclaringType == owner.ContentType)
                {
				    MethodMapping mm = new MethodMapping(owner,mi);
                
                    if (mm != null)
                    {
                        // Add runs before AddIndex, so a duplicate ID fails before the name index
                        // is touched.
                        this.Add(mm.ID, mm);
                        this.AddIndex(mm.ID, mm.Name);
                    }
                }
            }
        }

        

    }
}
