/*
 * Adapts the untyped IEntityEventListener callbacks into typed, overridable hooks for entities of
 * type T. Each explicit interface method casts its object argument to T and forwards it to the
 * matching protected method, and every hook does nothing by default, so a subclass overrides only
 * the events it needs. The commit notification is the one callback that is not passed through
 * directly: it is split into OnInserted or OnUpdated depending on whether the entity already has a
 * saved date.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Workflow;
using System;

namespace CALRIBEX.LANVARO.Model
{
    public abstract class EntityEventListener<T> : IEntityEventListener
    {
        #region IEntityEventListener Members

        /// <summary>
        /// Reports the closed generic argument, so a listener declared for a subtype reports that
        /// subtype and not a base type.
        /// </summary>
        public Type EntityType
        {
            get
            {
                return typeof(T);
            }
        }

        protected virtual void OnInsert(T entity)
        {
        }

        protected virtual void OnUpdate(T entity, UpdateChangeContext context)
        {
        }

        protected virtual void OnDelete(T entity)
        {
        }

        protected virtual void OnBeforeDelete(T entity)
        {
        }

        protected virtual void OnBeforeInsert(T entity)
        {
        }

        protected virtual void OnBeforeUpdate(T entity)
        {
        }

        protected virtual void OnInserted(T entity)
        {
        }

        protected virtual void OnUpdated(T entity)
        {
        }

        /// <summary>
        /// Not overridable: subclasses see commits only through OnInserted and OnUpdated. An
        /// IEntity without LastSavedDate counts as a new insert. Any other object always counts as
        /// an update.
        /// </summary>
        private void OnCommitted(T entity)
        {
            if (entity is IEntity)
            {
                if ((entity as IEntity).LastSavedDate.HasValue)
                {
                    OnUpdated(entity);
                }
                else
                {
                    OnInserted(entity);
                }
            }
            else
            {
                OnUpdated(entity);
            }
        }

        void IEntityEventListener.OnInsert(object entity)
        {
            // The cast throws InvalidCastException when the object is not a T. The same holds for
            // every forwarding method below.
            OnInsert((T)entity);
        }

        void IEntityEventListener.OnUpdate(object entity, UpdateChangeContext context)
        {
            OnUpdate((T)entity, context);
        }

        void IEntityEventListener.OnDelete(object entity)
        {
            OnDelete((T)entity);
        }

        void IEntityEventListener.OnBeforeDelete(object entity)
        {
            OnBeforeDelete((T)entity);
        }

        void IEntityEventListener.OnCommitted(object entity)
        {
            OnCommitted((T)entity);
        }

        void IEntityEventListener.OnBeforeInsert(object entity)
        {
            OnBeforeInsert((T)entity);
        }

        void IEntityEventListener.OnBeforeUpdate(object entity)
        {
            OnBeforeUpdate((T)entity);
        }

        #endregion
    }
}
