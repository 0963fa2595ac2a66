namespace CALRIBEX.LANVARO.Diagnostics
{
    /// <summary>
    /// Severity of a log entry, from the most to the least severe.
    /// </summary>
    public enum LogType
    {
        Critical,
        Error,
        Warning,
        Information,
        Debug
    }
}
