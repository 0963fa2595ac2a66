using System;

namespace CALRIBEX.LANVARO.Statistics
{
    /// <summary>
    /// Describes the behavior of a Report Generator.
    /// </summary>
    public interface IReportGenerator
    {
        /// <summary>
        /// Channel is a plain string, so an unknown channel name is not rejected at compile time.
        /// </summary>
        Report Generate(ContentPointer contentPointer, DateTime start, DateTime end, string channel);
    }
}
