/*
 * Bundles a reflected method, its target instance and its arguments for one invocation.
 */
#region Using
using System.Reflection;
#endregion
namespace CALRIBEX.LANVARO.API.Socket
{
    public class MethodInvokationRequest
    {
        public MethodInfo Method { get; set; }
        public object Instance { get; set; }
        public object[] Parameters { get; set; }
    }
}
