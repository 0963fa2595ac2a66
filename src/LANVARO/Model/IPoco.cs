/*
 * A base contract for persisted objects: a Guid ID marked as the identifier named "ID".
 */
using CALRIBEX.LANVARO.Model.Attribute;
using System;

namespace CALRIBEX.LANVARO.Model
{
    public interface IPoco
    {
        [Identifier(Name = "ID")]
        Guid ID { get; set; }
    }
}
