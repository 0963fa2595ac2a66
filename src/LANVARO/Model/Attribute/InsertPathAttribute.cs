/*
 * Attribute that marks a relation as having an insert path; only the relation overload sets
 * anything.
 */
using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public class InsertPathAttribute : ChainedMappingAttribute {

        /// <summary>
        /// With this constructor, Name stays null.
        /// </summary>
        public InsertPathAttribute() {
        }

        public InsertPathAttribute(String categoryName) {
            Name = categoryName;
        }

        public String Name {
            get;
            private set;
        }

        public override void Apply(Relation instance) {
            instance.HasInsertPath = true;
        }

    }

}
