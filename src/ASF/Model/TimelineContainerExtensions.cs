using System;
using CALRIBEX.ASF.Security.Principal;
namespace CALRIBEX.ASF.Model
{
	/// <summary>
	/// Provides extra features for the Timeline feature.
	/// </summary>
	public static class TimelineContainerExtensions
	{
		/// <summary>
		/// Adds a timeline event with the given title to the specified <see cref="ITimelineContainer"/>.
		/// </summary>
		/// <param name="sender">Object that derives from ITimelineContainer.</param>
		/// <param name="title">Title of the timeline event.</param>
		public static void AddToTimeline(this ITimelineContainer sender, string title)
		{
			// Delegates with a null comment, so a title-only event is stored with no comment and
			// goes through the same stamping and saving path as the two-argument overload. Title
			// is not checked here, so a null or empty title is passed on unchanged. The entry is
			// dated with DateTime.UtcNow rather than local time, and SaveEager writes it to the
			// store immediately instead of deferring it, so calling this twice creates two
			// separate entries.
			sender.AddToTimeline(title, null);
			}
		/// <summary>
		/// Adds a timeline event with the given title and comment to the specified <see cref="ITimelineContainer"/>.
		/// </summary>
		/// <param name="sender">Object that derives from ITimelineContainer.</param>
		/// <param name="title">Title of the timeline event.</param>
		/// <param name="comment">Any user generated commentary.</param>
		public static void AddToTimeline(this ITimelineContainer sender, string title,string comment)
		{
			// Create a new timeline event
			TimelineEntry timelineEntry = new TimelineEntry
			{
				EntityID = sender.ID,
				Title = title,
				Comment = comment,
				Date = DateTime.UtcNow,
			};

			// Save timeline event entry eagerly to DB
			timelineEntry.SaveEager();
			}
		/// <summary>
		/// Adds a comment by the current user to the timeline of the specified <see cref="ITimelineContainer"/>.
		/// </summary>
		/// <param name="sender">Object that derives from ITimelineContainer.</param>
		/// <param name="comment">Any user generated commentary.</param>
		public static void AddCommentToTimeline(this ITimelineContainer sender, string comment)
		{
			// Create a new timeline event
			TimelineEntry timelineEntry = new TimelineEntry
			{
				EntityID = sender.ID,
				Comment = comment,
				Date = DateTime.UtcNow,
				User = EntityStore.Load<User>(Application.Current.User.Account.ID),
				IsUserGeneratedContent=true,
			};

			// Save timeline event entry eagerly to DB
			timelineEntry.SaveEager();
			}
		}
}
