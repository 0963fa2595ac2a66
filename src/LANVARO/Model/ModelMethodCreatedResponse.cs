/*
 * Holds an entity given at construction; Entity is virtual and cannot be set from outside.
 */
namespace CALRIBEX.LANVARO.Model
{
    public class ModelMethodCreatedResponse 
    {
        public ModelMethodCreatedResponse(IEntity entity)
        {
            this.Entity = entity;
        }

        public virtual IEntity Entity
        {
            get;
            private set;
        }
    }
}
