/*
 * Plain data holder for an event's JSON, path, name, arguments and ID, with no behavior of its
 * own.
 */
namespace CALRIBEX.LANVARO.API.Event.Model
{
    public class EventRequest
    {
        public string Jsonevent { get; set; }

        public string Path { get; set; }

        public string Name { get; set; }

        public object[] Arguments { get; set; }

        public string ID { get; set; }
    }
}
