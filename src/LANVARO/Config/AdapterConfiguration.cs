/*
 * Configuration type with no members beyond a parameterless constructor.
 */
#region Using Directives


#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class AdapterConfiguration
    {
        public AdapterConfiguration()
        {
        }
    }
}
