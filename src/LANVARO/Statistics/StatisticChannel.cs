/*
 * Pairs a channel's name with its display label; both stay writable.
 */
namespace CALRIBEX.LANVARO.Statistics
{
	public class StatisticChannel
	{
		public StatisticChannel(string name, string label)
		{
			this.Name = name;
			this.Label = label;
		}

		public string Name { get; set; }
		public string Label { get; set; }
	}
}
