/*
 * Package step that purges expired one-time codes from the in-memory store.
 */
namespace CALRIBEX.LANVARO.Workflow.Builtin{using System.Threading.Tasks;
using CALRIBEX.LANVARO.Security;

public class OTPCleaner: IPackage  {
 public Task Apply () {
  OTPStore.Clean ();
  return Task.CompletedTask;
 }
}
}
