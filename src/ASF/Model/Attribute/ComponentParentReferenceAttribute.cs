/*
 * Marker attribute that adds no members to its mapping base.
 */
using System;
namespace CALRIBEX.ASF.Model.Attribute
{
    public class ComponentParentReferenceAttribute : MappingBaseAttribute
    {
    }
}
