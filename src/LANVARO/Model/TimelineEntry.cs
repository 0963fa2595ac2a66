using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Security.Principal;
using System;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Ein Timelineeintrag; wird benutzt um Timelinekommentare abzuspeichern.
    /// </summary>
    [PersistedPoco]
    public class TimelineEntry : Poco
    {
        /// <summary>
        /// Soll eigentlich nur für Userkommentare benutzt werden. Nur der Kommentarersteller hat auf Gäste-Kommentare Rechte.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanDelete()
        {
            // Only user comments can be deleted, and only by the signed-in author; automatic
            // entries never can.
            if (!this.IsUserGeneratedContent)
                return false;

            if (!Application.Current.User.IsSignedIn)
                return false;

            if (this.User == null)
                return false;

            return this.User.ID == Application.Current.User.Account.ID;
        }

        /// <summary>
        /// ID
        /// </summary>
        [PersistedState]
        public virtual Guid EntityID { get; set; }

        /// <summary>
        /// User, nur wenn der Kommentar von einem gespeichert wurde
        /// </summary>
        [PersistedState]
        public virtual User User { get; set; }

        /// <summary>
        /// Kommentar oder im Zuge einer Aktion automatisch eingetragene Kommentare?
        /// </summary>
        [PersistedState]
        public virtual bool IsUserGeneratedContent { get; set; }

        /// <summary>
        /// Erstellungsdatum
        /// </summary>
        [PersistedState]
        public virtual DateTime Date { get; set; }

        /// <summary>
        /// Titel
        /// </summary>
        [PersistedProperty(Length = 8000)]
        public virtual string Title { get; set; }

        /// <summary>
        /// Kommentar
        /// </summary>
        [PersistedProperty(Length = 8000)]
        public virtual string Comment { get; set; }
    }
}
