/*
 * Typed event processor base: the interface call casts the object to T and forwards it to Apply.
 */
using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Event
{
	public abstract class EventProcessor<T> : IEventProcessor where T : IEntity {

		protected abstract void Apply(T instance);
        
        void IEventProcessor.Apply(Object instance) {
            Apply((T)instance);
        }
        
	}
}
