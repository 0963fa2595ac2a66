/*
 * Turns every interface a type implements into an Interface mapping, stores it by ID and also
 * indexes it by name for lookups such as Contains.
 */
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public class InterfaceCollection: IndexedDictionary<Guid, Interface>, IMappingCollection
    {
        internal void Configure(Type t)
        {
            foreach (Type type in t.GetInterfaces())
            {
                Interface info = new Interface(type);
                this.Add(info.ID, info);

                // Only the first interface with a given Name is indexed; later ones with the same
                // Name are reachable by ID alone.
                if (!this.ContainsIndex(info.Name))
                {
                    this.AddIndex(info.ID, info.Name);
                }
            }
        }

        #region zum Mapping

        /// <summary>
        /// Relies on the string indexer yielding null for an unindexed name.
        /// </summary>
        public bool Contains(string typeName)
        {
            if (this[typeName] == null)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
