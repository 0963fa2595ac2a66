namespace CALRIBEX.LANVARO.Resources
{
    /// <summary>
    /// Constants are compiled into referencing assemblies, so changed masks need those assemblies
    /// rebuilt.
    /// </summary>
    public class InputMask
    {
        public const string PHONE_LANDLINE = "+99 (999) 999 9999";
        public const string PHONE_MOBILE = "+99 (99) 9999 9999";
        public const string POSTALCODE = "9999 aa";
    }
}
