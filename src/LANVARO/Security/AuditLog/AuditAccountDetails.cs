/*
 * Snapshot of who caused an audit entry, filled in when the entry is created: the account type,
 * the remote host when enabled, and, for user accounts only, the issuer, user name, full-access
 * flag and profile list, whose availability attributes depend on AccountType being User.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Model.Attribute;

public class AuditAccountDetails {
 [PersistedState]
 [DefaultOutput]
 public virtual AccountType AccountType {
  get; set;
 }
 [PersistedState]
 [ConditionalAvailability ("AccountType", AccountType.User)]
 [Searchable]
 public virtual string UserName {
  get; set;
 }
 [PersistedState]
 [DefaultOutput]
 [Searchable]
 public virtual string RemoteHost {
  get; set;
 }
 [ConditionalAvailability ("AccountType", AccountType.User)]
 [PersistedState]
 public virtual string Issuer {
  get; set;
 }
 [ConditionalAvailability ("AccountType", AccountType.User)]
 [PersistedState]
 public virtual bool HasFullAccess {
  get; set;
 }
 [ConditionalAvailability ("AccountType", AccountType.User)]
 [PersistedState]
 [PropertyContext ("profile")]
 [Required]
 public virtual IList<string> Profiles {
  get; set;
 }
}
}
