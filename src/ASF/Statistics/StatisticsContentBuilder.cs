using System;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Statistics
{
    /// <summary>
    /// Statistics content builder.
    /// </summary>
    public class StatisticsContentBuilder
    {
        /// <summary>
        /// Items keep the order in which the Add methods were called; that order is what GetContent
        /// returns.
        /// </summary>
        private List<StatisticsContent> _items = new List<StatisticsContent>();

        /// <summary>
        /// Adds a breakdown statistics content item to the list.
        /// </summary>
        /// <returns>The breakdown.</returns>
        /// <param name="label">Label.</param>
        /// <param name="reportName">Report name.</param>
        public StatisticsContentBuilder AddBreakdown(string label, string reportName)
        {
            // The type string is the only thing that differs between the Add methods; Context is
            // assumed to be created by StatisticsContent, since it is written to without a null
            // check.
            var item = new StatisticsContent
            {
                Type = "breakdown"
            };
            // Null or duplicate labels and report names are stored as given; nothing here checks
            // them.
            item.Context.Label = label;
            item.Context.ReportName = reportName;
            _items.Add(item);
            // Returning the builder lets calls be chained, so a dashboard can be listed as
            // AddKPI(...).AddBarChart(...) in display order.
            return this;
        }

        /// <summary>
        /// Adds a bar chart statistics content item to the list.
        /// </summary>
        /// <returns>The bar chart.</returns>
        /// <param name="label">Label.</param>
        /// <param name="reportName">Report name.</param>
        public StatisticsContentBuilder AddBarChart(string label, string reportName)
        {
            var item = new StatisticsContent
            {
                Type = "bar-chart"
            };
            item.Context.Label = label;
            item.Context.ReportName = reportName;
            _items.Add(item);
            return this;
        }

        /// <summary>
        /// Adds a key performance indicator statistics content item to the list.
        /// </summary>
        /// <returns>The KPI.</returns>
        /// <param name="label">Label.</param>
        /// <param name="reportName">Report name.</param>
        public StatisticsContentBuilder AddKPI(string label, string reportName)
        {
            var item = new StatisticsContent
            {
                Type = "kpi"
            };
            item.Context.Label = label;
            item.Context.ReportName = reportName;
            _items.Add(item);
            return this;
        }

        /// <summary>
        /// Adds a totals statistics content item to the list.
        /// </summary>
        /// <returns>The totals.</returns>
        /// <param name="label">Label.</param>
        /// <param name="reportName">Report name.</param>
        public StatisticsContentBuilder AddTotals(string label, string reportName)
        {
            var item = new StatisticsContent
            {
                Type = "totals"
            };
            item.Context.Label = label;
            item.Context.ReportName = reportName;
            _items.Add(item);
            return this;
        }

        /// <summary>
        /// Adds a line chart statistics content item to the list.
        /// </summary>
        /// <returns>The line chart.</returns>
        /// <param name="label">Label.</param>
        /// <param name="reportName">Report name.</param>
        public StatisticsContentBuilder AddLineChart(string label, string reportName)
        {
            var item = new StatisticsContent
            {
                Type = "line-chart"
            };
            item.Context.Label = label;
            item.Context.ReportName = reportName;
            _items.Add(item);
            return this;
        }

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <returns>The content.</returns>
        public IEnumerable<StatisticsContent> GetContent()
        {
            // A read-only wrapper over the live list: callers cannot add items, but items added to
            // the builder later still show up through it.
            return _items.AsReadOnly();
        }
    }
}
