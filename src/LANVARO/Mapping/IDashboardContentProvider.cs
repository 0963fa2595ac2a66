namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Supplies content for the dashboard of the users whose profiles it is registered for.
    /// </summary>
    public interface IDashboardContentProvider
    {
    }
}
