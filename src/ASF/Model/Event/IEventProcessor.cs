/*
 * Contract for a processor whose Apply acts on any object instance and returns nothing.
 */
namespace CALRIBEX.ASF.Model.Event
{
    public interface IEventProcessor
    {
        void Apply(object instance);
    }
}
