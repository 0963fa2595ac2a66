/*
 * Holds one parsed condition: the path it targets, the operator name and the value to compare
 * against.
 */
namespace CALRIBEX.LANVARO.MQL
{
	public class MQLPart
	{
		public MQLPart(Path path, string op, object value)
		{
			this.Path = path;
			this.Operator = op;
			this.Value = value;
		}

		public Path Path { get; set; }
		public string Operator { get; set; }
		public object Value { get; set; }

	}
}
