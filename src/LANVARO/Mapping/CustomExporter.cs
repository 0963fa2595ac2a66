using System;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Represents a custom exporter that can be used to export entities.
    /// </summary>
    public class CustomExporter
    {
        /// <summary>
        /// Gets or sets the name of the custom exporter.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the label of the custom exporter.
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Gets or sets the entity type of the custom exporter.
        /// </summary>
        public Type EntityType { get; set; }
        /// <summary>
        /// Gets or sets the data transfer exporter type of the custom exporter.
        /// </summary>
        public Type Exporter { get; set; }
    }
}
