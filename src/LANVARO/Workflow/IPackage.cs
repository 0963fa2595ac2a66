/*
 * Contract for a unit of work whose Apply runs asynchronously and returns a Task.
 */
using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.Claim;
using System.Threading.Tasks;

namespace CALRIBEX.LANVARO.Workflow
{
    public interface IPackage
    {
        Task Apply();
    }
}
