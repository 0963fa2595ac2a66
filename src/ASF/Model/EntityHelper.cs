/*
 * Extension methods that give entities shorthand persistence and event calls, all forwarding to
 * the static EntityStore. Insert, Delete and Save each come in three forms: no argument meaning
 * Tree validation, a bool where true means Tree and false means None, and an explicit
 * EntityStoreValidationMode. The Eager variants pass true for the store's eager flag, while Save
 * takes the configured EntityStore.Eager value. The mode-taking forms skip a null entity. Events
 * are either raised at once or stored as EntityEvent records for a later time.
 */
using System;

namespace CALRIBEX.ASF.Model
{
	public static class EntityHelper
	{
		public static T CloneAs<T>(this ICloneable sender) 
			where T : IEntity
		{
			return EntityStore.CloneAs<T>(sender);
		}

		public static void ClearEvent(this IEntity sender, string name)
		{
			EntityStore.ClearEvent(sender.ID, name);
		}

		public static void ClearEvents(this IEntity sender)
		{
			EntityStore.ClearEvents(sender.ID);
		}

		/// <summary>
		/// Example: 30 minutes schedules the event half an hour after the current UTC time; zero or
		/// negative minutes give a date that is not in the future, so the event is raised at once.
		/// </summary>
		public static void RaiseEvent(this IEntity sender, string name, int minutes)
		{
			sender.RaiseEvent(name, DateTime.UtcNow.AddMinutes(minutes));
		}

		/// <summary>
		/// A date after the current UTC time is stored as an EntityEvent owned by the sender's ID
		/// and saved eagerly with Tree validation; any other date raises the event immediately
		/// through EntityStore. DateTime comparison ignores Kind, so a local-time date is compared
		/// as if it were UTC.
		/// </summary>
		public static void RaiseEvent(this IEntity sender, string name, DateTime date)
		{
			if (date > DateTime.UtcNow)
			{
				new EntityEvent { Name = name, OwnerID = sender.ID, Date = date  }.SaveEager();
			}
			else
			{
				sender.RaiseEvent(name);
			}
		}

		public static void RaiseEvent(this IEntity sender, string name, int year, int month, int day, int hour, int minute)
		{
            // Hours given in local configured time are shifted by TimezoneOffset to UTC; for
            // example, 14:00 with offset 2 becomes 12:00 UTC, and 1:00 becomes 23:00 the day before.
            var date = new DateTime(year, month, day, hour, minute, 0, DateTimeKind.Utc).AddHours(-Application.Current.Configuration.Environment.TimezoneOffset);
            sender.RaiseEvent(name, date);
		}

		public static void RaiseEvent(this IEntity sender, string name)
		{
			EntityStore.RaiseEvent(sender, name);
		}

		public static void Delete(this IEntity sender)
		{
			sender.Delete(EntityStoreValidationMode.Tree);
		}

        public static void Delete(this IEntity sender, bool validate)
        {
            if (validate)
            {
                sender.Delete(EntityStoreValidationMode.Tree);
            }
            else
            {
                sender.Delete(EntityStoreValidationMode.None);
            }
        }

		/// <summary>
		/// Extension methods can run with a null sender, so the parameterless and bool forms reach
		/// this check and a null entity is silently skipped.
		/// </summary>
		public static void Delete(this IEntity sender, EntityStoreValidationMode validationMode)
		{
			if (sender != null)
			{
				EntityStore.Delete(sender, false, validationMode);
			}
		}

		public static void DeleteEager(this IEntity sender)
		{
			sender.DeleteEager(EntityStoreValidationMode.Tree);
		}

        public static void DeleteEager(this IEntity sender, bool validate)
        {
            if (validate)
            {
                sender.DeleteEager(EntityStoreValidationMode.Tree);
            }
            else
            {
                sender.DeleteEager(EntityStoreValidationMode.None);
            }
        }

        public static void DeleteEager(this IEntity sender, EntityStoreValidationMode validationMode)
		{
			if (sender != null)
			{
				EntityStore.Delete(sender, true, validationMode);
			}
		}

		public static void Insert(this IEntity sender)
		{
			sender.Insert(EntityStoreValidationMode.Tree);
		}

        public static void Insert(this IEntity sender, bool validate)
        {
            if (validate)
            {
                sender.Insert(EntityStoreValidationMode.Tree);
            }
            else
            {
                sender.Insert(EntityStoreValidationMode.None);
            }
        }

        public static void Insert(this IEntity sender, EntityStoreValidationMode validationMode)
		{
			if (sender != null)
			{
				EntityStore.Insert(sender, false, validationMode);
			}
		}

		public static void InsertEager(this IEntity sender)
		{
			sender.InsertEager(EntityStoreValidationMode.Tree);
		}

        public static void InsertEager(this IEntity sender, bool validation)
        {
            if (validation)
            {
                sender.InsertEager(EntityStoreValidationMode.Tree);
            }
            else
            {
                sender.InsertEager(EntityStoreValidationMode.None);
            }
        }

		public static void InsertEager(this IEntity sender, EntityStoreValidationMode validationMode)
		{
			if (sender != null)
			{
				EntityStore.Insert(sender, true, validationMode);
			}
		}

		public static IEntity Save(this IEntity sender)
		{
			return sender.Save(EntityStoreValidationMode.Tree);
		}

        public static IEntity Save(this IEntity sender, bool validate)
        {
            if (validate)
            {
                return sender.Save(EntityStoreValidationMode.Tree);
            }
            else
            {
                return sender.Save(EntityStoreValidationMode.None);
            }
        }

        /// <summary>
        /// Eagerness is read from Application.Current.Configuration.EntityStore.Eager at call time.
        /// The sender is returned so calls can be chained, even when it is null and nothing was
        /// saved.
        /// </summary>
        public static IEntity Save(this IEntity sender, EntityStoreValidationMode validationMode)
		{
			sender.SaveInternal(Application.Current.Configuration.EntityStore.Eager, validationMode);

			return sender;
		}

		/// <summary>
		/// Sets LastSavedDate to the current UTC time, then saves without validation using the
		/// configured eagerness.
		/// </summary>
		public static IEntity Touch(this IEntity sender)
		{
			sender.LastSavedDate = DateTime.UtcNow;
			sender.Save(false);

			return sender;
		}

		public static void SaveEager(this IEntity sender)
		{
			sender.SaveEager(EntityStoreValidationMode.Tree);
		}

        public static void SaveEager(this IEntity sender, bool validation)
        {
            if (validation)
            {
                sender.SaveEager(EntityStoreValidationMode.Tree);
            }
            else
            {
                sender.SaveEager(EntityStoreValidationMode.None);
            }
        }

        public static void SaveEager(this IEntity sender, EntityStoreValidationMode validationMode)
		{
			if (sender != null)
			{
				sender.SaveInternal(true, validationMode);
			}
		}

		/// <summary>
		/// Save and SaveEager both end here, and null is checked again, so Save on a null entity
		/// does nothing.
		/// </summary>
		static void SaveInternal(this IEntity sender, bool eager, EntityStoreValidationMode validationMode)
		{
			if (sender == null)
			{
				return;
			}

			EntityStore.Save(sender, eager, validationMode);
		}
	}
}
