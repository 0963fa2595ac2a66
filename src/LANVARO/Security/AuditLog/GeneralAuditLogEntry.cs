/*
 * Concrete persisted audit entry with no fields beyond the base; AddAuditEntry creates it.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;

[PersistedEntity]
public class GeneralAuditLogEntry: AuditLogEntry {
}
}
