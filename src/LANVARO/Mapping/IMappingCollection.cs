namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Marks the collections that hold the items of a class mapping.
    /// </summary>
    public interface IMappingCollection
    {
    }

    /// <summary>
    /// Marks a collection whose items can be navigated into.
    /// </summary>
    public interface IBrowsable<T>
    {
    }
}
