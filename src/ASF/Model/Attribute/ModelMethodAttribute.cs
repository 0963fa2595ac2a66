/*
 * Method attributes describing model methods. ModelMethodAttribute holds optional texts: title,
 * group, intro, confirm, execute label and invoked message. Two subclasses mark virtual methods,
 * the global one tied to an entity type given in its constructor. A separate attribute names the
 * file for a binary response.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute {
	[AttributeUsage(AttributeTargets.Method)]
	public class ModelMethodAttribute : MappingBaseAttribute {
		public ModelMethodAttribute() { }
		public String ConfirmMessage { get; set; }
		public string IntroMessage { get; set; }
        public string GroupName { get; set; }
		public string ExecuteLabel { get; set; }
		public string InvokedMessage { get; set; }
		public string Title { get; set; }
		
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class VirtualModelMethodAttribute:ModelMethodAttribute { 
		public VirtualModelMethodAttribute() { }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class VirtualGlobalModelMethodAttribute : ModelMethodAttribute {
		public Type EntityType { get; private set; }

		public VirtualGlobalModelMethodAttribute(Type type)  {
			EntityType = type;
		}

	}


	[AttributeUsage(AttributeTargets.Method|AttributeTargets.Property)]
	public class ModelMethodBinaryResponseAttribute : MappingBaseAttribute {
		public ModelMethodBinaryResponseAttribute(String fileName) { FileName = fileName; }
		public String FileName { get; private set; }
	}

}
