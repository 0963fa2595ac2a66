namespace CALRIBEX.LANVARO.Cache
{
    /// <summary>
    /// Holds one value per type for the current request or process run.
    /// </summary>
    public interface ICacheAccessor
    {
        bool IsAvailable();

        void SetValue<T>(T value);

        bool IsSet<T>();

        T GetValue<T>();
    }
}
