/*
 * Holds one origin URL that IsOriginAllowed compares against.
 */
#region Using Directives


#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class APIAllowedOrigin
    {
        public string Url { get; set; }
    }
}
