/*
 * Property attribute that adds uniqueness, length, store length and read-only settings to a
 * persisted property.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PersistedPropertyAttribute : PersistedStateAttribute
    {
        public PersistedPropertyAttribute() : base()
        {
        }

        public bool Unique { get; set; }
        public int Length { get; set; }
        public int StoreLength { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Every option is copied, so any option left unset writes false or 0 over the property
        /// mapping. Name is inherited from PersistedStateAttribute.
        /// </summary>
        public override void Apply(Property instance)
        {
            instance.UniqueValues = Unique;
            instance.StoreName = Name;
            // Length maps to MaxLength, while StoreLength is kept separate.
            instance.MaxLength = Length;
            instance.StoreLength = StoreLength;
            instance.ReadOnlyInStore = ReadOnly;
        }
    }
}
