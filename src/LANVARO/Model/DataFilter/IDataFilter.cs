using System.Linq;


namespace CALRIBEX.LANVARO.Model.DataFilter {
	/// <summary>
	/// Provides the interface for anything that can be used as filters throughout LANVARO.
	/// </summary>
	public interface IDataFilter {
		/// <summary>
		/// Returns the query with the filter applied. CanApply is the check for whether the
		/// pointer's content type matches the filter.
		/// </summary>
		IQueryable Apply(ContentPointer pointer, IQueryable baseQuery);
		bool CanApply(ContentPointer pointer);
	}
}
