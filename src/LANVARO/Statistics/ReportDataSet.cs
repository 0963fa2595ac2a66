/*
 * A data set and its points. Each item formats its value with the owning report's
 * ValueFormatString when read, so a later change of format changes every shown value. The set's
 * total is summed from its items on each read.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.LANVARO.Statistics
{
	public class ReportDataSetItem
	{
		private Report _report;
		public ReportDataSetItem(Report report)
		{
			_report = report;
		}

		public string Label { get; set; }
		public string FormattedValue
		{
			get
			{
				if (!string.IsNullOrEmpty(_report.ValueFormatString))
					return string.Format(_report.ValueFormatString, this.Value);
				else
					return this.Value.ToString();
			}
		}
		public double Value { get; set; }
	}

	public class ReportDataSet
	{
		private string _totalAmountLabel;
		private Report _report;
		private List<ReportDataSetItem> _items = new List<ReportDataSetItem>();

		public ReportDataSet(Report report, string label)
		{
			_report = report;
			this.Label = label;
		}

		public string Color { get; private set; }
		public string Label { get; private set; }
		/// <summary>
		/// Recomputed on every access; an empty set totals 0.
		/// </summary>
		public double TotalAmount { get { return _items.Sum(i => i.Value); } }
		public string TotalAmountLabel
		{
			get
			{
				if (!string.IsNullOrEmpty(_report.ValueFormatString))
					return string.Format(_report.ValueFormatString, this.TotalAmount);
				else
					return this.TotalAmount.ToString();
			}
		}

		/// <summary>
		/// SetColor and SetLabel return the set, so a call such as
		/// AddDataSet(label).SetColor(c).AddValue(3) chains; Color stays null until SetColor runs.
		/// </summary>
		public ReportDataSet SetColor(string color)
		{
			this.Color = color;
			return this;
		}

		public ReportDataSet SetLabel(string label)
		{
			this.Label = label;
			return this;
		}

		public IEnumerable<ReportDataSetItem> Data
		{
			get { return _items.AsReadOnly(); }
		}

		public ReportDataSet AddValue(double value)
		{
			ReportDataSetItem item = new ReportDataSetItem(_report);
			// The item label is the value's default text, so 2.5 gives "2.5" in a culture with a
			// dot separator.
			item.Label = value.ToString();
			item.Value = value;
			_items.Add(item);
			return this;
		}
	}
}
