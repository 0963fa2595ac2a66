/*
 * Declares a marker attribute that applies only to methods and adds no members to its base.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExportMethodAttribute : MappingBaseAttribute
    {
        public ExportMethodAttribute()
        {

        }
    }
}
