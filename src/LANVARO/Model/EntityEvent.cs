/*
 * A persisted entity recording a name and a date against an owner ID, with identity and timestamps
 * inherited from Entity.
 */
using System;
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Model
{
    [PersistedEntity()]
    public class EntityEvent : Entity
    {
        [PersistedState()]
        public virtual Guid OwnerID { get; set; }

        [PersistedState()]
        public virtual string Name { get; set; }

        [PersistedState()]
        public virtual DateTime Date { get; set; }
    }
}
