/*
 * Typed base for entity event listeners: the untyped IEntityEventListener calls are cast to T and
 * forwarded to protected virtual hooks that do nothing, so a subclass overrides only the events it
 * needs.
 */
using System;

namespace CALRIBEX.ASF.Model
{
	public abstract class EntityEventListener<T> : IEntityEventListener
	{    
		public Type EntityType
		{
			get 
			{
				return typeof(T);
			}
		}

		/// <summary>
		/// An entity that is not a T makes this cast throw InvalidCastException, and the other
		/// three forwarders cast the same way.
		/// </summary>
		void IEntityEventListener.OnInsert(object entity)
		{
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
    }
}
