using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// Mark an assembly to be used as format handler for permanent entity store.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class EntityStoreFormatHandlerAttribute : MappingBaseAttribute 
    {
        /// <summary>
        /// The short name of the format handler to use to read and write entities, for example "xml", "entity.json", etc.
        /// </summary>
        public string Name { get; private set; }
        public Type Type { get; private set; }

        /// <summary>
        /// Several handlers may be declared per assembly; Name is the short key such as "xml", and
        /// Type is the class that does the reading and writing.
        /// </summary>
        public EntityStoreFormatHandlerAttribute(string name, Type type)
        {
            this.Name = name;
            this.Type = type;
        }
    }
}
