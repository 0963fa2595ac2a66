/*
 * Gives IEntity instances persistence and event-scheduling verbs as extension methods, all of
 * which forward to EntityStore. Insert, Save and Delete each come in a plain and an eager form,
 * and the eager forms pass true as EntityStore's eager flag. Overloads without a mode use tree
 * validation, and the bool overloads map true to Tree and false to None. Scheduled events are
 * stored as EntityEvent records holding the owner's ID, the name and the due date. A date that is
 * not in the future raises the event at once instead.
 */
using System;
using CALRIBEX.LANVARO.Mapping;
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Model
{
    public static class EntityHelper
    {
        /// <summary>
        /// Defined on ICloneable but constrained to IEntity results; the copying itself is left to
        /// EntityStore.
        /// </summary>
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
        /// The minutes are counted from the current UTC time. A value of 0 or below gives a date no
        /// later than the comparison's own clock reading, so the event is raised immediately. For
        /// example, 30 schedules a stored event half an hour ahead.
        /// </summary>
        public static void RaiseEvent(this IEntity sender, string name, int minutes)
        {
            sender.RaiseEvent(name, System.DateTime.UtcNow.AddMinutes(minutes));
        }

        public static void RaiseEvent(this IEntity sender, string name, System.DateTime date)
        {
            // The comparison is strict, so a date equal to the current instant raises the event
            // now rather than storing it.
            if (date > System.DateTime.UtcNow)
            {
                // A pending event of the same name for this owner is cleared first, so the new
                // date replaces it instead of adding a second record.
                sender.ClearEvent(name);

                EntityEvent entityEvent = new EntityEvent()
                {
                    Name = name,
                    OwnerID = sender.ID,
                    Date = date
                };
                // The record is saved eagerly with the default tree validation.
                entityEvent.SaveEager();
            }
            else
            {
                sender.RaiseEvent(name);
            }
        }

        public static void RaiseEvent(this IEntity sender, string name, int year, int month, int day, int hour, int minute)
        {
            // The hour is given in local time and moved to UTC with the configured offset; a shift
            // past midnight moves the date, so 1:00 with an offset of 2 is 23:00 the day before.
            var date = new System.DateTime(year, month, day, hour, minute, 0, System.DateTimeKind.Utc).AddHours(-Application.Current.Configuration.Environment.TimezoneOffset);
            // A local time that has already passed falls into the immediate branch of the date
            // overload.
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
        /// A null sender is ignored silently; the other Delete overloads reach this check through
        /// the extension call, which is legal on null.
        /// </summary>
        public static void Delete(this IEntity sender, EntityStoreValidationMode validationMode)
        {
            if (sender == null)
            {
                return;
            }
            // False selects the non-eager path; DeleteEager below differs only by passing true.
            EntityStore.Delete(sender, false, validationMode);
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
            if (sender == null)
            {
                return;
            }
            EntityStore.Delete(sender, true, validationMode);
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
            if (sender == null)
            {
                return;
            }
            // False selects the non-eager insert; InsertEager passes true with the same validation
            // mode.
            EntityStore.Insert(sender, false, validationMode);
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
            if (sender == null)
            {
                return;
            }
            EntityStore.Insert(sender, true, validationMode);
        }

        /// <summary>
        /// Returns the same instance so calls can be chained.
        /// </summary>
        public static IEntity Save(this IEntity sender)
        {
            return sender.Save(EntityStoreValidationMode.Tree);
        }

        /// <summary>
        /// Unlike the save and delete helpers, this passes a null sender straight to EntityStore.
        /// </summary>
        public static bool IsValid(this IEntity sender, EntityStoreValidationMode mode)
        {
            return EntityStore.IsValid(sender, mode);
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
        /// The null check lives in SaveInternal, so a null sender is returned as null without any
        /// save.
        /// </summary>
        public static IEntity Save(this IEntity sender, EntityStoreValidationMode validationMode)
        {
            SaveInternal(sender, false, validationMode);
            return sender;
        }

        /// <summary>
        /// Needs a non-null sender, since the date is assigned before any check. The save skips
        /// validation. With LastSavedDate now set, EntityEventListener reports a later commit of
        /// this entity as an update, not an insert.
        /// </summary>
        public static IEntity Touch(this IEntity sender)
        {
            sender.LastSavedDate = System.DateTime.UtcNow;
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
            if (sender == null)
            {
                return;
            }
            SaveInternal(sender, true, validationMode);
        }

        /// <summary>
        /// This is the one point through which both Save and SaveEager reach EntityStore.Save.
        /// </summary>
        private static void SaveInternal(this IEntity sender, bool eager, EntityStoreValidationMode validationMode)
        {
            if (sender == null)
            {
                return;
            }
            EntityStore.Save(sender, eager, validationMode);
        }
    }
}
