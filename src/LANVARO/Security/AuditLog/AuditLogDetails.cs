/*
 * Defines the base audit entry, which keeps the audited entity, date and type in Details, a
 * checksum in Security and the acting account in Account. OnBeforeCreate fills any missing parts
 * and stamps the date and account, then OnCreating stores a checksum that GetStatus later
 * recomputes to flag entries that no longer match. Static helpers query entries for an entity and
 * delete them by entity or by age.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Module;

public class AuditLogDetails {
 [PersistedState]
 [Required]
 [DefaultOutput]
 public virtual IAuditable Entity {
  get; set;
 }
 [PersistedState]
 [Required]
 [DefaultSortValue (Mode = OrderByMode.Descending)]
 [DefaultOutput]
 [FormatString ("{0:d MMMM yyyy H:mm.ss}")]
 [PropertyContext ("datetime")]
 public virtual DateTime LogDate {
  get; set;
 }
 [PersistedState]
 [Required]
 [QuickFilter]
 public virtual AuditLogType Type {
  get; set;
 }
}
[PersistedEntity]
[SettingsItem ("Security", "Audit log")]
[Artwork ("lanvaro", "log")]
[Availability (Availability.ReadOnly)]
public abstract class AuditLogEntry: Entity, IStatusContainer {
 /// <summary>
 /// A null entity yields an empty in-memory queryable instead of a store query, so callers can
 /// still chain query operators.
 /// </summary>
 public static System.Linq.IQueryable<AuditLogEntry> Get (IAuditable entity) {
  if (entity != null) {
   return EntityStore.Query<AuditLogEntry> ().Where (i => i.Details.Entity == entity);
  }
  return new List<AuditLogEntry> ().AsQueryable ();
 }
 public static void Cleanup (IAuditable auditable) {
  foreach (AuditLogEntry entry in EntityStore.Query<AuditLogEntry> ().Where (i => i.Details.Entity == auditable)) {
   entry.Delete ();
  }
 }
 /// <summary>
 /// Deletes every entry whose LogDate is strictly earlier than date.
 /// </summary>
 public static void Cleanup (DateTime date) {
  foreach (AuditLogEntry entry in EntityStore.Query<AuditLogEntry> ().Where (i => i.Details.LogDate < date)) {
   entry.Delete ();
  }
 }
 [PersistedState]
 public virtual string Title {
  get; set;
 }
 [PersistedState]
 [PropertyContext ("multiline")]
 public virtual string Description {
  get; set;
 }
 [PersistedState]
 [InsertPath]
 public virtual AuditLogDetails Details {
  get; set;
 }
 [PersistedState]
 [InsertPath]
 public virtual AuditLogSecurity Security {
  get; set;
 }
 [PersistedState]
 [InsertPath]
 public virtual AuditAccountDetails Account {
  get; set;
 }
 protected override void OnBeforeCreate () {
  AuditTrailModule module = Application.Current.ResolveModule<AuditTrailModule> (true);
  if (Details == null) {
   Details = new AuditLogDetails ();
  }
  if (Security == null) {
   Security = new AuditLogSecurity ();
  }
  if (Account == null) {
   Account = new AuditAccountDetails ();
  }
  if (module.LogRemoteAddress) {
   Account.RemoteHost = Application.Current.RemoteHost;
  }
  // The log date is always overwritten with the current UTC time, even if the caller set one.
  Details.LogDate = DateTime.UtcNow;
  // Without a signed-in user the entry is attributed to the system, and the user-only fields stay
  // unset.
  if (Application.Current.User.IsSignedIn) {
   Account.AccountType = AccountType.User;
   Account.Issuer = Application.Current.User.Issuer;
   Account.UserName = Application.Current.User.Account.Name;
   Account.HasFullAccess = Application.Current.User.HasProfile ("fullaccess");
   Account.Profiles = Application.Current.User.Account.GetProfiles ().ToList ();
  } else {
   Account.AccountType = AccountType.System;
  }
  base.OnBeforeCreate ();
 }
 public override void OnCreating () {
  base.OnCreating ();
  // Stores the checksum of the entry as created; GetStatus compares a fresh checksum against it.
  Security.MD5 = EntityStore.GenerateChecksum (this);
 }
 public virtual EntityStatus GetStatus () {
  string type = "unknown";
  if (Details.Type != null) {
   type = Details.Type.Name;
  }
  string md5 = EntityStore.GenerateChecksum (this);
  // A matching checksum gives a normal status named after the type, or "unknown" when there is no
  // type; any difference gives a Critical status.
  if (Security.MD5 == md5) {
   return new EntityStatus (type);
  }
  return new EntityStatus (EntityStatus.StatusSeverity.Critical, type);
 }
 public override string ToString () {
  try {
   return Title;
  } catch {
   return null;
  }
 }
}
}
