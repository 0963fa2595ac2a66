/*
 * A MappingCollection of ValueItem entries with only a parameterless constructor.
 */
namespace CALRIBEX.LANVARO.Mapping
{
	public class ValueItemCollection : MappingCollection<ValueItem>
	{
		public ValueItemCollection() : base()
		{
		}
	}
}
