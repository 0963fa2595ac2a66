using System.Linq;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.DataFilter
{
	/// <summary>
	/// Used to determine if query has to be filtered on 
	/// </summary>
	public abstract class DynamicDataFilter<T> : IDataFilter
	{
		public abstract IQueryable Apply(ContentPointer pointer, IQueryable baseQuery);

		public bool CanApply(ContentPointer pointer) {
			return ReflectionHelper.Inherits<T>(pointer.NavigationClass.ContentType);
		}
	}
}
