using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

	/// <summary>
	/// Import a single implementation into a plug-in.
	/// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ImplementScriptAttribute : MappingBaseAttribute {
        
        /// <summary>
        /// The script type is only recorded here; no mapping is applied.
        /// </summary>
        public Type Type {
            get;
            private set;
        }

        public ImplementScriptAttribute(Type t) {
            Type = t;
        }
				
	}
}
