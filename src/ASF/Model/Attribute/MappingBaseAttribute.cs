/*
 * Root of the mapping attribute hierarchy. MappingAttribute supplies one empty virtual Apply per
 * mapping target, so a subclass overrides only the targets it handles and every other call does
 * nothing. The instance and chained subclasses add no members.
 */
using System;
using CALRIBEX.ASF.Mapping;

namespace CALRIBEX.ASF.Model.Attribute {
	public abstract class MappingBaseAttribute : System.Attribute {
		protected MappingBaseAttribute() { }
	}

	public abstract class MappingAttribute : MappingBaseAttribute {
		public virtual void Apply(Class instance) { }
		public virtual void Apply(ValueItem instance) { }
		public virtual void Apply(Property instance) { }
		public virtual void Apply(Relation instance) { }
		public virtual void Apply(MethodMapping instance) { }
		public virtual void Apply(ParameterMapping instance) { }
	}

	public abstract class InstanceMappingAttribute : MappingAttribute { }
	public abstract class ChainedMappingAttribute : MappingAttribute { }
}
