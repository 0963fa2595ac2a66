using System;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Extensions für IPoco.
    /// </summary>
    public static class IPocoExtensions
    {
        /// <summary>
        /// Speichert das Objekt... keine Eager-Speicherung!
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <returns>Gespeichertes Objekt. Lazy!</returns>
        public static IPoco Save(this IPoco sender)
        {
            // The default validation mode is Tree; bool false maps to None.
            return Save(sender, EntityStoreValidationMode.Tree);
        }


        /// <summary>
        /// Speichert das Objekt... keine Eager-Speicherung!
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validate">Legt fest ob die Validierung verwendet werden soll</param>
        /// <returns>Gespeichertes Objekt. Lazy!</returns>
        public static IPoco Save(this IPoco sender, bool validate)
        {
            return (validate ? Save(sender, EntityStoreValidationMode.Tree) : Save(sender, EntityStoreValidationMode.None));
        }

        /// <summary>
        /// Speichert das Objekt... keine Eager-Speicherung!
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        /// <returns>Gespeichertes Objekt. Lazy!</returns>
        public static IPoco Save(this IPoco sender, EntityStoreValidationMode validationMode)
        {
            // Non-eager save, so objects attached to sender are not written. Returns the same
            // instance, not the object that PocoStore returns.
            SaveInternal(sender, false, validationMode);
            return sender;
        }

        /// <summary>
        /// Löscht das Objekt.
        /// </summary>
        /// <param name="sender">IPoco</param>
        public static void Delete(this IPoco sender)
        {
            Delete(sender, EntityStoreValidationMode.Tree);
        }


        /// <summary>
        /// Löscht das Objekt.
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validate">Legt fest ob die Validierung verwendet werden soll</param>
        public static void Delete(this IPoco sender, bool validate)
        {
            if (validate)
            {
                Delete(sender, EntityStoreValidationMode.Tree);
            }
            else
            {
                Delete(sender, EntityStoreValidationMode.None);
            }
        }

        /// <summary>
        /// Löscht das Objekt.
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        public static void Delete(this IPoco sender, EntityStoreValidationMode validationMode)
        {
            // A null instance is ignored here, unlike PocoStore.Save, which throws
            // ArgumentException for null.
            if (sender == null)
            {
                return;
            }

            PocoStore.Delete(sender, false, validationMode);
        }

        /// <summary>
        /// Löscht das Objekt Kaskadierend... heißt alles was mit dem Objekt verbunden ist wird gelöscht... Eager!
        /// </summary>
        /// <param name="sender">IPoco</param>
        public static void DeleteEager(this IPoco sender)
        {
            DeleteEager(sender, EntityStoreValidationMode.Tree);
        }

        /// <summary>
        /// Löscht das Objekt Kaskadierend... heißt alles was mit dem Objekt verbunden ist wird gelöscht
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validate">Legt fest ob die Validierung verwendet werden soll</param>
        public static void DeleteEager(this IPoco sender, bool validate)
        {
            if (validate)
            {
                DeleteEager(sender, EntityStoreValidationMode.Tree);
            }
            else
            {
                DeleteEager(sender, EntityStoreValidationMode.None);
            }
        }

        /// <summary>
        /// Löscht das Objekt Kaskadierend... heißt alles was mit dem Objekt verbunden ist wird gelöscht
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        public static void DeleteEager(this IPoco sender, EntityStoreValidationMode validationMode)
        {
            if (sender == null)
            {
                return;
            }

            // eager set to true lets the adapter delete everything connected to the object as
            // well.
            PocoStore.Delete(sender, true, validationMode);
        }

        /// <summary>
        /// Speichert das Objekt + was noch an ihm hängt
        /// </summary>
        /// <param name="sender">IPoco</param>
        public static void SaveEager(this IPoco sender)
        {
            SaveEager(sender, true);
        }

        /// <summary>
        /// Speichert das Objekt + was noch an ihm hängt
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validation">Legt fest ob die Validierung verwendet werden soll</param>
        public static void SaveEager(this IPoco sender, bool validation)
        {
            if (validation)
            {
                SaveEager(sender, EntityStoreValidationMode.Tree);
            }
            else
            {
                SaveEager(sender, EntityStoreValidationMode.None);
            }
        }

        /// <summary>
        /// Speichert das Objekt + was noch an ihm hängt
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        public static void SaveEager(this IPoco sender, EntityStoreValidationMode validationMode)
        {
            if (sender == null)
            {
                return;
            }
            else
            {
                // Goes through SaveInternal, which also ignores null; the check above only returns
                // earlier.
                sender.SaveInternal(true, validationMode);
            }
        }

        /// <summary>
        /// Speichert das Objekt.
        /// </summary>
        /// <param name="sender">IPoco</param>
        /// <param name="eager">Speichert auch alles an was das Objekt anhängt</param>
        /// <param name="validationMode">Legt fest ob die Validierung verwendet werden soll</param>
        private static void SaveInternal(this IPoco sender, bool eager, EntityStoreValidationMode validationMode)
        {
            if (sender == null)
                return;

            PocoStore.Save(sender, eager, validationMode);
        }
    }
}
