/*
 * Persisted named category for audit entries, looked up by name and created on first use.
 */
namespace CALRIBEX.LANVARO.Security.AuditLog{using System;
using System.Linq;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;

[PersistedEntity]
public class AuditLogType: Entity {
 private static object CREATION_LOCK = new object ();
 public static AuditLogType Get (string name) {
  // SingleOrDefault throws if more than one type shares the name.
  var entity = EntityStore.Query<AuditLogType> ().Where (i => i.Name == name).SingleOrDefault ();
  if (entity == null) {
   lock (CREATION_LOCK) {
    // Another caller may have created it while this one waited.
    entity = EntityStore.Query<AuditLogType> ().Where (i => i.Name == name).SingleOrDefault ();
    if (entity == null) {
     entity = new AuditLogType ();
     entity.Name = name;
     EntityStore.SaveEager (entity);
     // The newly saved type is returned as loaded back from the store by its ID.
     entity = EntityStore.Load<AuditLogType> (entity.ID);
    }
   }
  }
  return entity;
 }
 [PersistedState]
 public virtual string Name {
  get; set;
 }
 public override string ToString () {
  return Name;
 }
}
}
