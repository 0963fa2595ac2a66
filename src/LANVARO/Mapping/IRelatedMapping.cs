namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// A mapping item whose values are instances of another mapped class.
    /// </summary>
    public interface IRelatedMapping
    {
        Class Mapping { get; }
    }
}
