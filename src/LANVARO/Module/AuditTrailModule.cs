/*
 * Configures the audit trail: applying it to a mapping registers the daily cleanup process, the
 * audit sorter, both concrete entry types and the update and delete listener. The setters return
 * the module so options can be chained.
 */
namespace CALRIBEX.LANVARO.Module{using System;
using CALRIBEX.LANVARO.Security.AuditLog;
using CALRIBEX.LANVARO.Workflow.Builtin;
using CALRIBEX.LANVARO.Sorter.Builtin;

public class AuditTrailModule: Module {
 /// <summary>
 /// Days to keep audit entries; zero, the default, makes the daily cleanup skip deletion.
 /// </summary>
 public int AutoDeleteAfterDays {
  get; private set;
 }
 public bool LogRemoteAddress {
  get; private set;
 }
 public override void Apply (CALRIBEX.LANVARO.Mapping.ApplicationMappingConfiguration mapping) {
  mapping.Application.RegisterDailyProcess<AuditTrailCleanup> (1, 0);
  mapping.Model.RegisterSorter<AuditingSorter> ();
  mapping.Model.RegisterType<GeneralAuditLogEntry> ();
  mapping.Model.RegisterType<MutationAuditLogEntry> ();
  mapping.Model.RegisterEventListener<AuditLogEventListener> ();
 }
 public AuditTrailModule SetAutoDelete (int autoDeleteAfterDays) {
  AutoDeleteAfterDays = autoDeleteAfterDays;
  return this;
 }
 public AuditTrailModule SetLogRemoteAddress (bool logRemoteAddress) {
  LogRemoteAddress = logRemoteAddress;
  return this;
 }
}
}
