using CALRIBEX.LANVARO.Model.Event;
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Links an event processor to an event type and a unique event name; nothing here enforces
    /// that the name is unique.
    /// </summary>
    public class EventProcessorMapping
    {
        /// <summary>
        /// The package to which it belongs
        /// </summary>
        public IEventProcessor Package { get; set; }
        /// <summary>
        /// The type of the event
        /// </summary>
        public Type Type { get; set; }
        /// <summary>
        /// The event unique name
        /// </summary>
        public string Name { get; set; }
    }
}
