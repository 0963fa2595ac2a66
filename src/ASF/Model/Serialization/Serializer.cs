/*
 * Describes an export format for an entity type as an ordered list of name and path pairs.
 * Subclasses fill the list in Set by calling Add, with either a string path or, in the generic
 * form, a lambda. GetExportFormat runs Set on its first call and returns the list built then.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
namespace CALRIBEX.ASF.Model.Serialization
{
    public abstract class SerializationFormat<T> : SerializationFormat where T : IEntity
    {
        /// <summary>
        /// The GetPath extension turns the lambda into a path, which the string overload then
        /// stores.
        /// </summary>
        protected void Add(string name, Expression<Func<T, object>> path)
        {
            var p = path.GetPath();
            Add(name, p);
        }

        public override Type EntityType
        {
            get
            {
                return typeof(T);
            }
        }
    }

    public abstract class SerializationFormat : ISerializationFormat
    {
        public abstract Type EntityType { get; }

        List<SerializationFormatItem> _format = new List<SerializationFormatItem>();

        bool _isLoaded = false;

        protected abstract void Set();

        protected void Add(string name, string path)
        {
            var item = new SerializationFormatItem();
            item.Name = name;
            item.Path = path;

            _format.Add(item);
        }

        public IEnumerable<SerializationFormatItem> GetExportFormat(Type t)
        {
            // The flag makes Set run once per instance, so later calls do not append the same
            // items a second time.
            if (!_isLoaded)
            {
                Set();
                _isLoaded = true;
            }

            return _format;
        }
    }

    public class SerializationFormatItem
    {
        public SerializationFormatItem()
        {
        }

        public SerializationFormatItem(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }
}
