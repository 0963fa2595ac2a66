/*
 * Two model validation types; Warning is value 0, unlike ValidationLevel, where Error is 0.
 */
namespace CALRIBEX.ASF.Model.Validator
{
    public enum ModelValidationType
    {
        Warning,
        Error
    }
}
