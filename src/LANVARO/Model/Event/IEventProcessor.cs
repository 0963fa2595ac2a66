namespace CALRIBEX.LANVARO.Model.Event
{
    /// <summary>
    /// Apply actions to an Type instance before update/insert and delete 
    /// </summary>
    public interface IEventProcessor
    {
        /// <summary>
        /// The instance is typed object, so implementations must check its runtime type themselves.
        /// </summary>
        void Apply(object instance);
    }

}
