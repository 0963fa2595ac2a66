/*
 * Mapping attribute recording an ImportanceLevel, given at construction and settable later.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public class ImportanceAttribute : MappingBaseAttribute
    {
        public ImportanceAttribute(ImportanceLevel level)
        {
            this.Importance = level;
        }

        public ImportanceLevel Importance { get; set; }
    }
}
