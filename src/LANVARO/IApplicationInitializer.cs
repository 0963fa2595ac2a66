namespace CALRIBEX.LANVARO
{
    /// <summary>
    /// Work done once when the application starts, after the mapping is built.
    /// </summary>
    public interface IApplicationInitializer
    {
        void Initialize();
    }
}
