/*
 * Holds a report's name, label and category as plain settable strings.
 */
namespace CALRIBEX.LANVARO.Mapping{using System;
using CALRIBEX.LANVARO.Statistics;

public class ReportMetaInformation {
 public string Name {
  get; set;
 }
 public string Label {
  get; set;
 }
 public string Category {
  get; set;
 }
}
}
