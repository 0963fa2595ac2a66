namespace CALRIBEX.LANVARO.Model.DataFilter
{

    using System.Linq;

    /// <summary>
    /// Takes and returns untyped IQueryable, so the element type is not checked at compile time.
    /// </summary>
    public interface IDataFilter
    {

        bool CanApply(ContentPointer pointer);

        IQueryable Apply(ContentPointer pointer, IQueryable baseQuery);

    }

}
