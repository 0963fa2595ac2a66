/*
 * Marks a mapped property as the default sort value and copies Mode into SortMode. If Mode is
 * never set, it stays at OrderByMode's default value.
 */
using System;
using CALRIBEX.ASF.Mapping;
namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultSortValueAttribute : ChainedMappingAttribute
    {
        public OrderByMode Mode { get; set; }

        public override void Apply(global::CALRIBEX.ASF.Mapping.Property instance)
        {
            instance.IsDefaultSortValue = true;
            instance.SortMode = Mode;
        }
    }
}
