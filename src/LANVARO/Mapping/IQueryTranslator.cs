namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Translates a call of a registered method inside a query for the store.
    /// </summary>
    public interface IQueryMethodTranslator
    {
    }

    /// <summary>
    /// Translates a read of a registered property inside a query for the store.
    /// </summary>
    public interface IQueryPropertyTranslator
    {
    }
}
