/*
 * Marker attribute for classes and properties; it adds no members to MappingAttribute.
 */
namespace CALRIBEX.LANVARO.Model.Attribute
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class AuditableAttribute : MappingAttribute
    {

    }
}
