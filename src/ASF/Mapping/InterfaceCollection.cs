/*
 * Holds the interfaces of a type, keyed by ID with a secondary index by name.
 */
using System;

namespace CALRIBEX.ASF.Mapping
{
    public class InterfaceCollection :
        IndexedDictionary<Guid, Interface>,
        IMappingCollection 
    {
        internal void Configure(Type t)
        {
            foreach (Type i in t.GetInterfaces())
            {
                Interface interfaceObj = new Interface(i);
                Add(interfaceObj.ID, interfaceObj);

                // If two interfaces share a name, only the first one is added to the name index.
                if (!IndexData.ContainsKey(interfaceObj.Name))
                {
                    AddIndex(interfaceObj.ID, interfaceObj.Name);
                }
            }
        }

        /// <summary>
        /// Treats a null result from the name indexer as "not contained".
        /// </summary>
        public bool Contains(string typeName)
        {
            if (this[typeName] == null)
            {
                return false;
            }
            return true;
        }
    }
}
