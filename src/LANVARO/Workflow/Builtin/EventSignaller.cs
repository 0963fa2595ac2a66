/*
 * Fires entity events that have come due: each one is deleted, raised on its owner by name and
 * flushed before the next.
 */
using System;
using System.Linq;
using CALRIBEX.LANVARO.Model;
using System.Threading.Tasks;

namespace CALRIBEX.LANVARO.Workflow.Builtin
{
	public class EventSignaller : IPackage
	{
		public Task Apply()
		{
			// Dates are compared with UtcNow, so stored dates must be in UTC.
			foreach (EntityEvent entityEvent in EntityStore.Query<EntityEvent>().Where(i => i.Date <= DateTime.UtcNow))
			{
				EntityHelper.DeleteEager(entityEvent);
				EntityStore.RaiseEvent(entityEvent.OwnerID, entityEvent.Name);
				EntityStore.Flush();
			}

			return Task.CompletedTask;
		}
	}
}
