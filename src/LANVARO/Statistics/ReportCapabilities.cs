/*
 * Plain data types for statistics reports: filters with an optional content pointer and time
 * window, capability flags, dimension and metric descriptions with ranges and totals, and result
 * rows. A ReportRow starts with empty metric and dimension lists. Its add methods append one value
 * each and return the row so calls can be chained. StatisticsSortSettings names a metric and a
 * direction and cannot be changed after construction.
 */
namespace CALRIBEX.LANVARO.Statistics{public class ReportGeneratorFilters {
 public ContentPointer ContentPointer {
  get; set;
 }
 public System.DateTime? Start {
  get; set;
 }
 public System.DateTime? End {
  get; set;
 }
}
public class ReportCapabilities {
 public bool CanFilterTimePeriod {
  get; set;
 }
}
public class ReportRange {
 public double Min {
  get; set;
 }
 public double Max {
  get; set;
 }
}
public class ReportMetricTotal {
 public double Value {
  get; set;
 }
 public string Label {
  get; set;
 }
}
public class ReportDimension {
 public DimensionType Type {
  get; set;
 }
 public string Name {
  get; set;
 }
 public ReportRange Range {
  get; set;
 }
 public string Label {
  get; set;
 }
 public string Description {
  get; set;
 }
}
public class ReportMetric {
 public string Name {
  get; set;
 }
 public string Label {
  get; set;
 }
 public string Description {
  get; set;
 }
 public ReportMetricTotal Totals {
  get; set;
 }
 public ReportRange Range {
  get; set;
 }
}
public class ReportDimensionValue {
 public string Value {
  get; set;
 }
}
public class ReportMetricValue {
 public double Value {
  get; set;
 }
 public string Label {
  get; set;
 }
}
public class ReportRow {
 public ReportRow () {
  Dimensions = new System.Collections.Generic.List<ReportDimensionValue> ();
  Metrics = new System.Collections.Generic.List<ReportMetricValue> ();
 }
 public System.Collections.Generic.List<ReportMetricValue> Metrics {
  get; private set;
 }
 public System.Collections.Generic.List<ReportDimensionValue> Dimensions {
  get; private set;
 }
 public ReportRow AddMetricWithFormat (double value, string format) {
  // The format receives the value as argument 0, so "{0:0.0}" with 2.345 gives "2.3" under a
  // culture that uses a dot.
  return AddMetric (value, string.Format (format, value));
 }
 public ReportRow AddMetric (double value) {
  // The label is the value's default string form under the current culture.
  return AddMetric (value, value.ToString ());
 }
 public ReportRow AddMetric (double value, string label) {
  ReportMetricValue metric = new ReportMetricValue ();
  metric.Value = value;
  metric.Label = label;
  Metrics.Add (metric);
  return this;
 }
 public ReportRow AddDimension (string dimension) {
  ReportDimensionValue dimensionValue = new ReportDimensionValue ();
  dimensionValue.Value = dimension;
  Dimensions.Add (dimensionValue);
  return this;
 }
}
public class StatisticsSortSettings {
 public StatisticsSortSettings (string metric, bool descending) {
  Metric = metric;
  Descending = descending;
 }
 public string Metric {
  get; private set;
 }
 public bool Descending {
  get; private set;
 }
}
}
