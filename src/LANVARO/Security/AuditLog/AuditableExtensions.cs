/*
 * Lets any auditable object write a general audit entry under a named category; nothing is written
 * unless the audit trail module is registered.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Module;

public static class AuditableExtensions {
 public static void AddAuditEntry (this IAuditable sender, string category, string title) {
  AddAuditEntry (sender, category, title, null);
 }
 public static void AddAuditEntry (this IAuditable sender, string category, string title, string description, params object[] parameters) {
  if (Application.Current.Mapping.Modules.IsRegistered<AuditTrailModule> ()) {
   GeneralAuditLogEntry e = new GeneralAuditLogEntry ();
   if (!String.IsNullOrEmpty (description)) {
    // The description is a composite format string filled with the parameters, so literal braces
    // in it must be doubled.
    e.Description = string.Format (description, parameters);
   }
   e.Title = title;
   e.Details = new AuditLogDetails ();
   e.Details.Type = AuditLogType.Get (category);
   e.Details.Entity = sender;
   EntityStore.SaveEager (e);
  }
 }
}
}
