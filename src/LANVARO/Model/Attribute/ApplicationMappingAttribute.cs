/*
 * Base for assembly-level attributes that configure the whole application mapping when applied.
 */
using CALRIBEX.LANVARO.Mapping;
using System;

namespace CALRIBEX.LANVARO.Model.Attribute {

    
	public abstract class ApplicationMappingAttribute : MappingBaseAttribute {
        public abstract void Apply(System.Reflection.Assembly assembly, ApplicationMappingConfiguration mapping);
	}

}
