/*
 * Holds the persisted checksum that an audit entry compares with its recomputed one.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using CALRIBEX.LANVARO.Model.Attribute;

public class AuditLogSecurity {
 [PersistedState]
 public virtual string MD5 {
  get; set;
 }
}
}
