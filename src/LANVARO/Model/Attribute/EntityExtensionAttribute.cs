/*
 * Mapping attribute that only stores the entity type given to its constructor and overrides no
 * Apply method.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute {

    
	public class EntityExtensionAttribute : MappingAttribute {

        public Type EntityType {
            get;
            private set;
        }

        public EntityExtensionAttribute(Type entityType) {
            EntityType = entityType;
        }

	}
}
