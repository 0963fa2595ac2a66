/*
 * Daily package that deletes audit entries logged before the current local time minus
 * AutoDeleteAfterDays; a missing module or a setting of zero or less skips deletion.
 */
namespace CALRIBEX.LANVARO.Workflow.Builtin{using System.Threading.Tasks;
using CALRIBEX.LANVARO.Module;
using CALRIBEX.LANVARO.Security.AuditLog;

public class AuditTrailCleanup: IPackage  {
 public Task Apply () {
  AuditTrailModule module = Application.Current.ResolveModule<AuditTrailModule> ();
  if ((module != null) && (module.AutoDeleteAfterDays > 0)) {
   AuditLogEntry.Cleanup (Application.Current.LocalDateTime.AddDays (-module.AutoDeleteAfterDays));
  }
  return Task.CompletedTask;
 }
}
}
