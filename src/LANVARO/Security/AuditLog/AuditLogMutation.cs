/*
 * Persisted component recording one changed property: its path plus the old and new values as
 * serialized strings, shown as its path.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;

public class AuditLogMutation: Component {
 [PersistedState]
 [DefaultOutput]
 [DefaultSortValue]
 public virtual string Path {
  get; set;
 }
 [PersistedState]
 [PropertyContext ("multiline")]
 public virtual string OldValue {
  get; set;
 }
 [PersistedState]
 [DefaultOutput]
 [PropertyContext ("multiline")]
 public virtual string NewValue {
  get; set;
 }
 public override string ToString () {
  return this.Path;
 }
}
}
