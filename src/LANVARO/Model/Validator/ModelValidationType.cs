/*
 * Warning is zero here, while ValidationLevel gives zero to Error, so casting between them swaps
 * meanings.
 */
namespace CALRIBEX.LANVARO.Model.Validator
{
    public enum ModelValidationType
    {
        Warning,
        Error
    }

}
