/*
 * Runs EntityImage.Cleanup synchronously and returns an already completed task.
 */
using CALRIBEX.LANVARO.Model;
using System.Threading.Tasks;

namespace CALRIBEX.LANVARO.Workflow.Builtin
{
	public class MediaStoreCleanup : IPackage
	{
		public Task Apply()
		{
			EntityImage.Cleanup();
			return Task.CompletedTask;
		}
	}
}
