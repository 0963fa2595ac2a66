/*
 * Base class for model entities. It holds a Guid identity and created and last-saved timestamps,
 * and builds equality, hashing and ordering on them. It also turns the framework's create, load,
 * update, delete, commit and open notifications into overridable hooks, and for load, update and
 * delete into events. An entity counts as saved once its ID is non-empty. In the wrapped
 * notifications a ModelException passes through, while any other exception becomes a
 * CRUDActionNotifyFailedException whose translated message names the type.
 */
using System;
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Model
{
    [KnownEntity(typeof (IEntity))]
    [ModelContextImport()]
    public abstract class Entity : IEntity, IValidatable, IComparable, ICRUDOperationsNotify, ICRUDDeleteOperationNotify, ICRUDLoadOperationNotify, ICRUDUpdateOperationNotify, ICRUDCreateOperationNotify
    {
        public virtual Guid GetNavigateID()
        {
            return ID;
        }

        public virtual Guid ID { get; set; }


        [PropertyContext("DateTime")]
        public virtual DateTime? LastSavedDate { get; set; }
        
        /// <summary>
        /// Defaults to the UTC time at construction; the setter lets a stored value replace it.
        /// </summary>
        private DateTime _createdDate = DateTime.UtcNow;
        [PropertyContext("DateTime")]
        public virtual DateTime CreatedDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                _createdDate = value;
            }
        }

        /// <summary>
        /// Modes other than Insert, Delete and Update do nothing.
        /// </summary>
        void IValidatable.Validate(ValidationMode action, ValidationContext context)
        {
            switch (action)
            {
                case ValidationMode.Insert:
                    ValidateInsert(context);
                    break;
                case ValidationMode.Delete:
                    ValidateDelete(context);
                    break;
                case ValidationMode.Update:
                    ValidateUpdate(context);
                    break;
            }

            return;
        }
        protected virtual void ValidateInsert(ValidationContext context)
        {
        }

        protected virtual void ValidateUpdate(ValidationContext context)
        {
        }

        protected virtual void ValidateDelete(ValidationContext context)
        {
        }
        /// <summary>
        /// An empty Guid means no ID has been assigned yet.
        /// </summary>
        protected bool IsSaved
        {
            get
            {
                if (ID == Guid.Empty)
                {
                    return false;
                }

                return true;
            }
        }


        /// <summary>
        /// Formats ID, CreatedDate and LastSavedDate as one string, with a null LastSavedDate
        /// giving an empty last part. The hash therefore changes whenever LastSavedDate changes,
        /// including after each update notification, so an entity held in a hash-based collection
        /// across an update is no longer found under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            string raw = String.Format("{0}${1}${2}", ID, CreatedDate, LastSavedDate);

            return raw.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            Entity value = obj as Entity;

            if (value == null)
            {
                return false;
            }

            // An unsaved entity has no ID yet, so it equals only itself.
            if (!IsSaved || !value.IsSaved)
            {
                return Object.ReferenceEquals(this, value);
            }

            // Two saved entities are equal when the hash codes of their strings match, so the same
            // ID with a different LastSavedDate compares unequal.
            int hashCode = GetHashCode();
            int objHashCode = value.GetHashCode();

            return Object.Equals(hashCode, objHashCode);
        }
    
        /// <summary>
        /// Orders entities by CreatedDate, earliest first; any argument that is not an Entity, null
        /// included, gets -1, so this entity sorts before it.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            if (obj is Entity)
            {
                Entity entity = obj as Entity;
                return this.CreatedDate.CompareTo(entity.CreatedDate);
            }

            return -1;
        }

        /// <summary>
        /// Calls OnCreating directly, with no exception wrapping.
        /// </summary>
        void ICRUDCreateOperationNotify.NotifyCreate()
        {
            OnCreating();
        }

        protected virtual void OnSaving(UpdateChangeContext context)
        {
        }

        protected virtual void OnLoaded()
        {
        }

        public virtual void OnCreating()
        {
        }

        protected virtual void OnDeleting()
        {
        }

        private EntityOperationEventArgs CreateEventArgs()
        {
            return new EntityOperationEventArgs(this);
        }

        public virtual event EntityOperationEventHandler Saving;

        public virtual event EntityOperationEventHandler Deleting;

        public virtual event EntityOperationEventHandler Loaded;

        void ICRUDDeleteOperationNotify.NotifyBeforeDelete()
        {
            try
            {
                OnBeforeDelete();
            }
            catch (ModelException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionDeleteFailed, GetType().Name), ex);
            }
        }

        void ICRUDUpdateOperationNotify.NotifyBeforeUpdate()
        {
            try
            {
                OnBeforeUpdate();
            }
            catch (ModelException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionBeforeSaveFailed, GetType().Name), ex);
            }
        }

        void ICRUDCreateOperationNotify.NotifyBeforeCreate()
        {
            try
            {
                OnBeforeCreate();
            }
            catch (ModelException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionBeforeInsertFailed, GetType().Name), ex);
            }
        }

        protected virtual void OnBeforeDelete()
        {

        }

        protected virtual void OnBeforeCreate()
        {

        }

        protected virtual void OnBeforeUpdate()
        {

        }

        /// <summary>
        /// A single catch is used here, so unlike the other notifications even a ModelException is
        /// wrapped. OnDeleting runs before the Deleting subscribers.
        /// </summary>
        void ICRUDDeleteOperationNotify.NotifyDelete()
        {
            try
            {
                OnDeleting();

                EntityOperationEventArgs args = CreateEventArgs();

                if (Deleting != null)
                {
                    Deleting(this, args);
                }
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionDeleteFailed, GetType().Name), ex);
            }
        }

        /// <summary>
        /// OnLoaded runs before the Loaded subscribers, so handlers see whatever the hook set.
        /// </summary>
        void ICRUDLoadOperationNotify.NotifyLoad()
        {
            try
            {
                OnLoaded();

                EntityOperationEventArgs args = CreateEventArgs();

                if (Loaded != null)
                {
                    Loaded(this, args);
                }
            }
            catch (ModelException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionLoadFailed, GetType().Name), ex);
            }
        }

        /// <summary>
        /// OnSaving runs first, then the Saving handlers, and only then is LastSavedDate set to the
        /// current UTC time. If either throws, LastSavedDate keeps its old value.
        /// </summary>
        void ICRUDUpdateOperationNotify.NotifyUpdate(UpdateChangeContext context)
        {
            try
            {
                OnSaving(context);

                EntityOperationEventArgs args = CreateEventArgs();

                if (Saving != null)
                {
                    Saving(this, args);
                }

                LastSavedDate = DateTime.UtcNow;
            }
            catch (ModelException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionSaveFailed, GetType().Name), ex);
            }
        }

        void ICRUDOperationsNotify.NotifyCommitted()
        {
            try
            {
                OnCommitted();
            }
            catch (ModelException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new CRUDActionNotifyFailedException(GetType(), String.Format(Resources.ApplicationTranslation.CRUDActionCommitFailed, GetType().Name), ex);
            }
        }

        protected virtual bool OnCommitted()
        {
            return false;
        }

        protected virtual void OnOpened()
        {
        }

        void ICRUDOperationsNotify.NotifyOpened()
        {
            OnOpened();
        }
    }
}
