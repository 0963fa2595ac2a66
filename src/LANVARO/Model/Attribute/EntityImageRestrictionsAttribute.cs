/*
 * Mapping attribute holding image limits (allowed file types, minimum width and height, a
 * dimensions mode and a maximum size); it overrides no Apply method.
 */
using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

    
	public class EntityImageRestrictionsAttribute : MappingAttribute {
				
		public EntityImageRestrictionsAttribute(params String[] allowedTypes) {
            // With no arguments, params passes an empty array, which is stored; an explicit null
            // leaves the property unset.
            if (allowedTypes != null) {
                AllowedFileTypes = allowedTypes;
            }
		}

        public String[] AllowedFileTypes {
            get;
            set;
        }

        public Int32 MinWidth {
            get;
            set;
        }
        public Int32 MinHeight {
            get;
            set;
        }
        public ImageDimensionsMode Mode {
            get;
            set;
        }

        public Int32 MaxSize {
            get;
            set;
        }
	}
}
