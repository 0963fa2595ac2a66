/*
 * Holds fixed input mask pattern strings, exposed as compile-time constants for callers.
 */
namespace CALRIBEX.ASF.Resources
{
    public class InputMask
    {
        public const string PHONE_LANDLINE = "+99 (999) 999 9999";
        public const string PHONE_MOBILE = "+99 (99) 9999 9999";
        public const string POSTALCODE = "9999 aa";
    }
}
