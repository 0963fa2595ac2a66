/*
 * Result objects for model methods: one carries a created entity, the other marks a removal.
 */
namespace CALRIBEX.ASF.Model
{
	public class ModelMethodCreatedResponse
	{
		public ModelMethodCreatedResponse(IEntity entity)
		{
			Entity = entity;
		}

        public virtual IEntity Entity { get; private set; }
    }

	public class ModelMethodRemovedResponse
	{
		public ModelMethodRemovedResponse()
		{
		}
    }
}
