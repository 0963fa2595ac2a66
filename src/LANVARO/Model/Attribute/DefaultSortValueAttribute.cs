using System;
using CALRIBEX.LANVARO.Mapping;


namespace CALRIBEX.LANVARO.Model.Attribute {
    /// <summary>
    /// Defines what property is used for sorting an object when not specified otherwise.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultSortValueAttribute : ChainedMappingAttribute {
        public OrderByMode Mode {
            get;
            set;
        }

        /// <summary>
        /// Mode defaults to the first OrderByMode value when it is not set.
        /// </summary>
        public override void Apply(Property instance) {
            instance.IsDefaultSortValue = true;
            instance.SortMode = Mode;
        }
    }
    
}
