/*
 * Fluent builder that accumulates analytics content items in call order. Each Add method creates a
 * new item with a fixed type tag and copies label, description and report name onto its dynamic
 * context. It then appends the item and returns the same builder, so calls chain. GetContent
 * exposes the accumulated list read-only.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Statistics 
{
    public class AnalyticsContentBuilder
    {
        /// <summary>
        /// Entries are never merged: adding the same label twice yields two separate items, each
        /// with its own ID.
        /// </summary>
        private List<AnalyticsContent> _items
            = new List<AnalyticsContent>();

        public AnalyticsContentBuilder AddLineChart(
            string label,
            string description,
            string reportName)
        {
            var content = new AnalyticsContent();
            content.Type = "line-chart";
            // Context is an ExpandoObject, so these assignments create Label, Description and
            // ReportName members at run time; null arguments are stored as null values.
            content.Context.Label = label;
            content.Context.Description = description;
            content.Context.ReportName = reportName;
            _items.Add(content);
            return this;
        }

        /// <summary>
        /// Example: AddKPI("Sales", ...).AddBarChart("Trend", ...) leaves two items, typed "kpi"
        /// then "bar-chart".
        /// </summary>
        public AnalyticsContentBuilder AddKPI(
            string label,
            string description,
            string reportName)
        {
            var content = new AnalyticsContent();
            content.Type = "kpi";
            content.Context.Label = label;
            content.Context.Description = description;
            content.Context.ReportName = reportName;
            _items.Add(content);
            return this;
        }

        public AnalyticsContentBuilder AddTotals(
            string label,
            string description,
            string reportName)
        {
            var content = new AnalyticsContent();
            content.Type = "totals";
            content.Context.Label = label;
            content.Context.Description = description;
            content.Context.ReportName = reportName;
            _items.Add(content);
            return this;
        }

        public AnalyticsContentBuilder AddBreakdown(
            string label,
            string description,
            string reportName)
        {
            var content = new AnalyticsContent();
            content.Type = "breakdown";
            content.Context.Label = label;
            content.Context.Description = description;
            content.Context.ReportName = reportName;
            _items.Add(content);
            return this;
        }

        public AnalyticsContentBuilder AddBarChart(
            string label,
            string description,
            string reportName)
        {
            var content = new AnalyticsContent();
            content.Type = "bar-chart";
            content.Context.Label = label;
            content.Context.Description = description;
            content.Context.ReportName = reportName;
            _items.Add(content);
            return this;
        }

        /// <summary>
        /// AsReadOnly wraps the live list without copying, so items added to this builder after the
        /// call also appear in the returned sequence.
        /// </summary>
        public IEnumerable<AnalyticsContent> GetContent()
            => _items.AsReadOnly();
    }
}
