/*
 * Watches auditable entities: each update with qualifying changed properties becomes one saved
 * mutation entry, and deleting an entity first removes its audit entries.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using System.Linq;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Module;
using CALRIBEX.LANVARO.Mapping;

public class AuditLogEventListener: EntityEventListener<IAuditable>  {
 /// <summary>
 /// Insertions write no audit entry; only updates and deletes are handled.
 /// </summary>
 protected override void OnInserted (IAuditable entity) {
 }
 private bool IsAuditable (ValueItem item) {
  // Plain values count; related mappings count only when they point to an entity type.
  return !(item is IRelatedMapping) || ((IRelatedMapping)item).Mapping.IsEntityType;
 }
 protected override void OnUpdate (IAuditable entity, UpdateChangeContext context) {
  var mapping = entity.GetMapping ();
  var query = context.Changes.Select (i => new {
   Mapping = mapping.NavigateTo<ValueItem> ((Path)i.PropertyName),
    Change = i
  }).Where (i => !i.Mapping.IsEntityType).Where (i => i.Mapping.IsPersistent && IsAuditable (i.Mapping));
  // When the entity type is not marked auditable as a whole, only properties that carry the
  // auditable attribute themselves are logged.
  if (!mapping.HasAttribute<AuditableAttribute> ()) {
   query = query.Where (i => i.Mapping.HasAttribute<AuditableAttribute> ());
  }
  if (query.Count () > 0) {
   MutationAuditLogEntry e = new MutationAuditLogEntry ();
   e.Details = new AuditLogDetails ();
   // With three qualifying changes the title reads "3 auditable properties were updated."
   e.Title = string.Format ("{0} auditable properties were updated.", query.Count ());
   e.Details.Type = AuditLogType.Get ("UPDATE");
   e.Details.Entity = entity;
   foreach (var v in query) {
    e.AddMutation (v.Change.PropertyName, v.Change.OldValue, v.Change.NewValue);
   }
   EntityStore.SaveEager (e);
  }
 }
 protected override void OnBeforeDelete (IAuditable entity) {
  AuditLogEntry.Cleanup (entity);
 }
}
}
