using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Security.Principal;
using System;
using System.Linq;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Timelineeinträge für Objekeke, die das Interface ITimelineContainer implementieren
    /// </summary>
    public static class TimelineContainer
    {
        /// <summary>
        /// Prüft ob das Objekt angehängte Timelinekommentare hat
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public static bool HasTimelineContent(Guid id)
        {
            // Count() > 0 counts every matching row, where Any() would stop at the first match.
            return (PocoStore.Query<TimelineEntry>().Where(i => i.EntityID == id).Count() > 0);
        }

        /// <summary>
        /// Fügt einen Timelineeintrag zum Objekt hinzu
        /// </summary>
        /// <param name="sender">ITimelineContainer</param>
        /// <param name="title">Titel #Einzigam Titel wird die Timeline angezeigt</param>
        public static void AddToTimeline(this ITimelineContainer sender, string title)
        {
            AddToTimeline(sender, title, null);
        }

        /// <summary>
        /// Fügt einen Timelineeintrag zum Objekt hinzu
        /// </summary>
        /// <param name="sender">ITimelineContainer</param>
        /// <param name="title">Titel #Einzigam Titel wird die Timeline angezeigt</param>
        /// <param name="comment">Kommentar</param>
        public static void AddToTimeline(this ITimelineContainer sender, string title, string comment)
        {
            // The date is in UTC. Entries are linked only by EntityID, with no type, so this
            // relies on IDs being unique across entity types.
            TimelineEntry timelineEntry = new TimelineEntry() { EntityID = sender.ID, Title = title, Comment = comment, Date = DateTime.UtcNow };
            timelineEntry.SaveEager();
        }

        /// <summary>
        /// Fügt einen Kommentar zum Objekt hinzu
        /// </summary>
        /// <param name="sender">ITimelineContainer</param>
        /// <param name="comment">Kommentar</param>
        public static void AddCommentToTimeline(this ITimelineContainer sender, string comment)
        {
            // Requires a signed-in user: Account.ID is read and loaded directly, and no check is
            // made first.
            TimelineEntry timelineEntry = new TimelineEntry() { EntityID = sender.ID, Comment = comment, Date = DateTime.UtcNow, User = EntityStore.Load<User>(Application.Current.User.Account.ID), IsUserGeneratedContent = true };
            timelineEntry.SaveEager();
        }
    }
}
