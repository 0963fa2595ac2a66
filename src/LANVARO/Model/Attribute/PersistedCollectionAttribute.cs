/*
 * Property attribute that marks a collection as persisted and sets its length bounds.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistedCollectionAttribute : PersistedStateAttribute
    {
        public int MaxLength { get; set; }
        public int MinLength { get; set; }

        public PersistedCollectionAttribute() : base()
        {
        }

        public override void Apply(Relation instance)
        {
            // Only RelatedCollectionBase relations receive the bounds; any other relation is left
            // untouched. An unset MaxLength or MinLength is passed on as 0.
            if (instance is RelatedCollectionBase)
            {
                (instance as RelatedCollectionBase).MaxLength = MaxLength;
                (instance as RelatedCollectionBase).MinLength = MinLength;
            }
        }
    }
}
