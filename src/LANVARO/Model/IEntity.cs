using CALRIBEX.LANVARO.Model.Attribute;
using System;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// An object kept in the entity store under its identifier.
    /// </summary>
    public interface IEntity
    {
        [Identifier(Name = "ID")]
        Guid ID { get; set; }

        /// <summary>
        /// Null until the entity is first updated after its insert.
        /// </summary>
        DateTime? LastSavedDate { get; set; }
    }
}
