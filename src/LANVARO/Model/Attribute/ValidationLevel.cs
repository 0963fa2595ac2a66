/*
 * Severity of a validation result; Error has value zero and is the default.
 */
namespace CALRIBEX.LANVARO.Model.Attribute
{
    public enum ValidationLevel
    {
        Error,
        Warning
    }

}
