using System;

namespace CALRIBEX.ASF.Model.Attribute {
	//Defines a resource namespace / path used to find files or similar names. This is mostly used
	//by localization system.
	public class ResourceNamespaceAttribute : System.Attribute { 
		/// <summary>
		/// Both values are plain settings with no default and no Apply.
		/// </summary>
		public String Name { get; set; }
		public String RootPath { get; set; }
	}
}
