using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// An entity that checks itself before it is inserted, updated or deleted; problems go into
    /// the context.
    /// </summary>
    public interface IValidatable
    {
        void Validate(ValidationMode action, ValidationContext context);
    }

    /// <summary>
    /// Told when the unit of work that changed the entity is committed, and when it is opened.
    /// </summary>
    public interface ICRUDOperationsNotify
    {
        void NotifyCommitted();

        void NotifyOpened();
    }

    public interface ICRUDCreateOperationNotify
    {
        /// <summary>
        /// When a new instance is first saved, before validation.
        /// </summary>
        void NotifyCreate();

        void NotifyBeforeCreate();
    }

    public interface ICRUDUpdateOperationNotify
    {
        void NotifyBeforeUpdate();

        void NotifyUpdate(UpdateChangeContext context);
    }

    public interface ICRUDDeleteOperationNotify
    {
        void NotifyBeforeDelete();

        void NotifyDelete();
    }

    public interface ICRUDLoadOperationNotify
    {
        void NotifyLoad();
    }

    public delegate void EntityOperationEventHandler(object sender, EntityOperationEventArgs e);

    /// <summary>
    /// Listens to the store's work on the entities of EntityType and its subtypes.
    /// </summary>
    public interface IEntityEventListener
    {
        Type EntityType { get; }

        void OnBeforeInsert(object entity);

        void OnInsert(object entity);

        void OnBeforeUpdate(object entity);

        void OnUpdate(object entity, UpdateChangeContext context);

        void OnBeforeDelete(object entity);

        void OnDelete(object entity);

        void OnCommitted(object entity);
    }

    /// <summary>
    /// An entity hook failed with an error that is not a model exception.
    /// </summary>
    public class CRUDActionNotifyFailedException : ModelException
    {
        public CRUDActionNotifyFailedException(Type entityType, string message, Exception innerException)
            : base(message, innerException)
        {
            EntityType = entityType;
        }

        public Type EntityType { get; private set; }
    }

    /// <summary>
    /// An entity that is archived instead of deleted.
    /// </summary>
    public interface IArchivableEntity : IEntity
    {
        void Archive();

        bool IsArchived();
    }

    public interface IUnArchivableEntity : IArchivableEntity
    {
        void UnArchive();
    }

    /// <summary>
    /// An entity that reports a status to show with it.
    /// </summary>
    public interface IStatusContainer
    {
        EntityStatus GetStatus();
    }

    public class EntityStatus
    {
        public enum StatusSeverity
        {
            Low,
            Medium,
            Critical
        }

        public EntityStatus(string type)
            : this(StatusSeverity.Low, type)
        {
        }

        public EntityStatus(StatusSeverity severity, string type)
        {
            Severity = severity;
            Type = type;
        }

        public StatusSeverity Severity { get; private set; }

        public string Type { get; private set; }
    }

    /// <summary>
    /// An entity with an address of its own; host may be null for the default host.
    /// </summary>
    public interface IUrlContainer
    {
        string GetUrl(string host);
    }

    /// <summary>
    /// An entity with a timeline of entries and comments.
    /// </summary>
    public interface ITimelineContainer : IEntity
    {
    }

    /// <summary>
    /// Decides which items of a class mapping are stored.
    /// </summary>
    public interface IPersistentPattern
    {
        System.Collections.Generic.IEnumerable<ValueItem> GetItems(Class mapping);
    }
}
