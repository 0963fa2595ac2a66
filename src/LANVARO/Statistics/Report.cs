/*
 * Holds a report's title, date range, overall total, ordered labels and data sets. Each set made
 * through AddDataSet keeps a link back to this report, so all of them format values with its
 * ValueFormatString.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Statistics
{
	public class Report
	{
		private string _totalAmountLabel;
		private List<ReportDataSet> _dataSets = new List<ReportDataSet>();
		private List<string> _labels = new List<string>();

		public Report()
		{

		}

		public string ValueFormatString { get; set; }

		public string Label { get; set; }

		public double TotalAmount { get; set; }

		/// <summary>
		/// An explicit label wins. Otherwise TotalAmount goes through ValueFormatString, so
		/// "{0:N1}" turns 1234.5 into "1,234.5" in an English culture.
		/// </summary>
		public string TotalAmountLabel
		{
			get
			{
				if (!string.IsNullOrEmpty(_totalAmountLabel))
					return _totalAmountLabel;
				else if (!string.IsNullOrEmpty(this.ValueFormatString))
					return string.Format(this.ValueFormatString, this.TotalAmount);
				else
					return this.TotalAmount.ToString();
			}
			set
			{
				_totalAmountLabel = value;
			}
		}

		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		/// <summary>
		/// Read-only views, so sets and labels can only be added through AddDataSet and AddLabel.
		/// </summary>
		public IEnumerable<ReportDataSet> DataSets { get { return _dataSets.AsReadOnly(); } }

		public IEnumerable<string> Labels { get { return _labels.AsReadOnly(); } }

		public ReportDataSet AddDataSet(string label)
		{
			ReportDataSet set = new ReportDataSet(this, label);
			_dataSets.Add(set);
			return set;
		}

		/// <summary>
		/// Returns the report so label calls can be chained.
		/// </summary>
		public Report AddLabel(string name)
		{
			_labels.Add(name);
			return this;
		}
	}
}
