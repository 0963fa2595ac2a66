/*
 * Plain data holder that pairs a name and a display label with a resource URL.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    using System;

    public class ResourceItem
    {
        public String Name { get; set; }

        public String Label { get; set; }

        public String ResourceUrl { get; set; }
    }
}
