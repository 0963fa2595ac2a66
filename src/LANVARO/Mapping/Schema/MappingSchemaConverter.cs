/*
 * Plain data types that describe a schema. A Schema has an ID, a label, a description and a list
 * of properties, and each property can carry a relation. SchemaItem holds the fields they share.
 * MappingSchemaConverter declares no members.
 */
using CALRIBEX.LANVARO.Model;
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Mapping.Schema
{
    public class MappingSchemaConverter
    {
    }

    public class Schema
    {
        public Schema()
        {
            // Starts as an empty ExpandoObject, so extra members can be attached at run time
            // without first creating the object.
            AdditionalProperties = new System.Dynamic.ExpandoObject();
        }

        public Guid ID { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public IEnumerable<SchemaProperty> Properties { get; set; }

        public object AdditionalProperties { get; set; }
    }

    public class SchemaProperty : SchemaItem
    {
        public string Name { get; set; }
        public SchemaRelation Relation { get; set; }
    }



    public class SchemaItem
    {
        public SchemaItem()
        {
            AdditionalProperties = new System.Dynamic.ExpandoObject();
        }

        public string Path { get; set; }

        public Guid ID { get; set; }

        public string Description { get; set; }

        public string Label { get; set; }

        public string Type { get; set; }

        public object AdditionalProperties { get; set; }
    }

    public class SchemaRelation : SchemaItem
    {
        /// <summary>
        /// Hides SchemaItem.Path with new. Code that holds this object as a SchemaItem reads and
        /// writes the base Path, which is a separate value.
        /// </summary>
        public new string Path { get; set; }
    }
}
