/*
 * Audit entry for an update, holding one mutation per changed property.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;

[PersistedEntity]
public class MutationAuditLogEntry: AuditLogEntry {
 public virtual void AddMutation (string path, object oldValue, object newValue) {
  // Mutations starts null and is created on the first call.
  if (Mutations == null) {
   Mutations = new HashSet<AuditLogMutation> ();
  }
  AuditLogMutation m = new AuditLogMutation ();
  m.Path = path;
  // A null old or new value leaves that field null instead of being serialized.
  if (oldValue != null) {
   m.OldValue = ValueConverter.ToSerializationValue (oldValue);
  }
  if (newValue != null) {
   m.NewValue = ValueConverter.ToSerializationValue (newValue);
  }
  Mutations.Add (m);
 }
 [PersistedState]
 public virtual ISet<AuditLogMutation> Mutations {
  get; set;
 }
}
}
