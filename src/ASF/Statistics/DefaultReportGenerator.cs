/*
 * Builds a statistics report by creating an empty Report and having a subclass fill it for the
 * start-to-end time range.
 */
using System;
using CALRIBEX;
using CALRIBEX.ASF;

namespace CALRIBEX.ASF.Statistics
{
    /// <summary>
    /// Statistics report generator.
    /// </summary>
    public abstract class DefaultReportGenerator : IReportGenerator
    {
        /// <summary>
        /// Subclasses fill the freshly created report passed in by the public Generate.
        /// </summary>
        protected abstract void Generate(Report report, DateTime start, DateTime end);

        public Report Generate(ContentPointer contentPointer, DateTime start, DateTime end)
        {
            Report report = new Report();
            Generate(report, start, end);
            return report;
        }
    }
}
