using System;
using System.Linq;
using CALRIBEX.LANVARO.Adapter;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Zum Laden, Zugreifen und Speichern der Daten mit der Datenbank.
    /// </summary>
    public static class PocoStore
    {
        /// <summary>
        /// Adapter holen
        /// </summary>
        /// <param name="eager">Definiertes oder festegelegtes lazy/eager-Verhalten beim datenzugriff</param>
        /// <returns>Adapter</returns>
        private static IAdapter GetAdapter(bool eager)
        {
            return AdapterFactory.GetAdapter(eager);
        }

        #region Save
        
        /// <summary>
        /// Objekt speichern.
        /// </summary>
        /// <param name="instance">Zu speicherndes Objekt</param>
        /// <returns>Neues Objekt vom Typ object mit allen Neuigkeiten.</returns>
        public static object Save(IPoco instance)
        {
            return Save(instance, false);
        }

        /// <summary>
        /// Objekt speichern.
        /// </summary>
        /// <param name="instance">Zu speicherndes Objekt</param>
        /// <param name="eager">Festlegen ob "Kind"-Objekte mitgespeichert werden sollen</param>
        /// <returns>Neues Objekt vom Typ object mit allen Neuigkeiten.</returns>
        public static object Save(IPoco instance, bool eager)
        {
            return Save(instance, eager, EntityStoreValidationMode.Tree);
        }

        /// <summary>
        /// Objekt speichern.
        /// </summary>
        /// <param name="instance">Zu speicherndes Objekt</param>
        /// <param name="eager">Festlegen ob "Kind"-Objekte mitgespeichert werden sollen</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        /// <returns>Neues Objekt vom Typ object mit allen Neuigkeiten.</returns>
        public static object Save(IPoco instance, bool eager, EntityStoreValidationMode validationMode)
        {
            try
            {
                if (instance == null)
                {
                    throw new ArgumentException(ApplicationTranslation.NoEntitySpecified);
                }

                // The validationMode is not passed on; the adapter only receives eager.
                return GetAdapter(eager).Save(instance);
            }
            catch (AdapterException ex)
            {
                Logging.TraceCritical(typeof(PocoStore), ex);
                // "throw ex" resets the stack trace to this line. Any other exception type passes
                // through without being logged.
                throw ex;
            }
            catch (ModelException ex)
            {
                Logging.TraceError(typeof(PocoStore), ex);
                throw ex;
            }
        }
        #endregion

        #region Readaccess

        /// <summary>
        /// Gibt ein IQueryable des entsprechenden Types zurück. LINQ for models!
        /// </summary>
        /// <typeparam name="T">Typ</typeparam>
        /// <returns>IQueryable des entsprechenden Types zurück</returns>
        public static IQueryable<T> Query<T>() where T : IPoco
        {
            // The query is never cacheable, and the cast assumes the adapter returns an
            // IQueryable<T> for typeof(T).
            return (IQueryable<T>)GetQuery(typeof(T), false);
        }

        /// <summary>
        /// Gibt ein IQueryable des entsprechenden Types zurück. LINQ for models!
        /// </summary>
        /// <param name="t">Typ</param>
        /// <param name="cacheable">Werden die Daten gecached?</param>
        /// <returns>IQueryable des entsprechenden Types zurück</returns>
        private static IQueryable GetQuery(Type t, bool cacheable)
        {
            Logging.TraceDebug(typeof(PocoStore), ApplicationTranslation.CreatingQuery, t);
            return GetAdapter(false).Query(t, cacheable);
        }

        /// <summary>
        /// Ruft ein Object anhand des Types und der Id ab.
        /// </summary>
        /// <param name="Identifier">ID</param>
        /// <param name="type">Typ</param>
        /// <returns>Geladene Instanz als IPoco</returns>
        public static IPoco Load(object Identifier, Type type)
        {
            return Load(Identifier, type, false);
        }

        /// <summary>
        /// Ermittelt den tatsächlichen Store-Type.
        /// </summary>
        /// <param name="pocoType">Der zu prüfende Type.</param>
        /// <returns>Der tatsächliche Store-Type.</returns>
        public static Type GetStoreType(Type pocoType)
        {
            if (pocoType == null)
            {
                throw new ArgumentException(ApplicationTranslation.NoEntitySpecified);
            }
            try
            {
                IAdapter adapter = GetAdapter(false);

                if (adapter == null)
                {
                    return pocoType;
                }

                Type storeType = adapter.GetStoreType(pocoType);

                // Walks up the inheritance chain to the nearest type that has a loaded mapping; if
                // none has one, it ends at object, or at null for interfaces.
                while (storeType != null && !MappingStore.IsTypeLoaded(storeType))
                {
                    storeType = storeType.BaseType;
                }

                if (storeType == typeof(object))
                {
                    // A null return means no mapped type was found. Any exception, including a
                    // failure to get the adapter, falls back to pocoType.
                    return null;
                }

                return storeType;
            }
            catch
            {
                return pocoType;
            }
        }
        #endregion

        #region Readaccess - Typed


        /// <summary>
        /// Ruft ein Object anhand des Types und der Id ab.
        /// </summary>
        /// <param name="Identifier">ID</param>
        /// <param name="type">Typ</param>
        /// <returns>Geladene Instanz als IPoco</returns>
        public static IPoco LoadOrDefault(Type type, object Identifier)
        {
            try
            {
                // Only ObjectNotFoundException becomes null; other adapter errors are still
                // thrown.
                return Load(Identifier, type, false);
            }
            catch (ObjectNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Ruft ein Object anhand des Types und der Id ab.
        /// </summary>
        /// <param name="identifier">ID</param>
        /// <returns>Geladene Instanz</returns>
        public static T Load<T>(object identifier) where T : IPoco
        {
            return (T)Load(identifier, typeof(T), false);
        }

        /// <summary>
        /// Ruft ein Object anhand des Types und der Id ab.
        /// </summary>
        /// <param name="identifier">ID</param>
        /// <returns>Geladene Instanz</returns>
        public static T LoadOrDefault<T>(object identifier) where T : IPoco
        {
            try
            {
                return (T)Load(identifier, typeof(T), false);
            }
            catch (ObjectNotFoundException)
            {
                return default(T);
            }
        }
        #endregion

        #region Readaccess - Private

        /// <summary>
        /// Ruft ein Object anhand des Types und der Id ab.
        /// </summary>
        /// <param name="identifier">Object ID</param>
        /// <param name="type">Object Type</param>
        /// <param name="eager">Bei true werden auch verwiesene weitere Objekte geladen</param>
        /// <returns>Geladene Instanz als IPoco</returns>
        public static IPoco Load(object identifier, Type type, bool eager)
        {
            Logging.TraceInformation(typeof(PocoStore), ApplicationTranslation.LoadingEntity, type, identifier);

            object entity = GetAdapter(eager).Load(type, identifier);

            if (entity == null)
            {
                // A null from the adapter is turned into ObjectNotFoundException, so Load never
                // returns null.
                throw new ObjectNotFoundException();
            }

            return (IPoco)entity;
        }
        #endregion

        #region Delete

        /// <summary>
        /// Löscht eine Entity in der Datenbank.
        /// </summary>
        /// <param name="entity">Das zu löschenden Objekt</param>
        /// <returns>Anzahl gelöschter Zeilen</returns>
        public static int Delete(IPoco entity)
        {
            return Delete(entity, false);
        }

        /// <summary>
        /// Löscht eine Entity in der Datenbank.
        /// </summary>
        /// <param name="entity">Das zu löschenden Objekt</param>
        /// <param name="eager">Löscht die weiteren Objekte im Garbage von diesem Objekt ausgehend auch</param>
        /// <returns>Anzahl gelöschter Zeilen</returns>
        public static int Delete(IPoco entity, bool eager)
        {
            return Delete(entity, eager, EntityStoreValidationMode.Tree);
        }

        /// <summary>
        /// Löscht eine Entity in der Datenbank.
        /// </summary>
        /// <param name="entity">Das zu löschenden Objekt</param>
        /// <param name="eager">Löscht die weiteren Objekte im Garbage von diesem Objekt ausgehend auch</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        /// <returns>Anzahl gelöschter Zeilen</returns>
        public static int Delete(IPoco entity, bool eager, EntityStoreValidationMode validationMode)
        {
            try
            {
                // Unlike Save, there is no null check, so the adapter receives null as it is.
                // validationMode is unused here as well.
                Logging.TraceInformation(typeof(PocoStore), ApplicationTranslation.DeletingEntity, "", entity);
                return GetAdapter(eager).Delete(entity);
            }
            catch (AdapterException ex)
            {
                Logging.TraceCritical(typeof(PocoStore), ex);
                throw ex;
            }
            catch (ModelException ex)
            {
                Logging.TraceError(typeof(PocoStore), ex);
                throw ex;
            }
            catch (Exception ex)
            {
                Logging.TraceCritical(typeof(PocoStore), ex);
                throw ex;
            }
        }
        #endregion
    }
}
