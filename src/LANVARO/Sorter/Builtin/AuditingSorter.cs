/*
 * Declares, for each audit type, a property sequence through SetOrder and ThenBy; the audit trail
 * module registers this sorter.
 */
namespace CALRIBEX.LANVARO.Sorter.Builtin{using System.Linq;
using CALRIBEX.LANVARO.Security.AuditLog;

public sealed class AuditingSorter: ModelSorter  {
 protected override void Sort () {
  SetOrder<AuditLogDetails> ().ThenBy (i => i.Type).ThenBy (i => i.Entity).ThenBy (i => i.LogDate);
  SetOrder<AuditAccountDetails> ().ThenBy (i => i.AccountType).ThenBy (i => i.Issuer).ThenBy (i => i.UserName).ThenBy (i => i.HasFullAccess).ThenBy (i => i.Profiles);
  SetOrder<AuditLogEntry> ().ThenBy (i => i.Details).ThenBy (i => i.Account).ThenBy (i => i.Security);
  SetOrder<GeneralAuditLogEntry> ().ThenBy (i => i.Title).ThenBy (i => i.Description).ThenBy (i => i.Details).ThenBy (i => i.Account).ThenBy (i => i.Security);
 }
}
}
