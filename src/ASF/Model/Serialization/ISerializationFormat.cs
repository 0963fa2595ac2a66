/*
 * Contract exposing an entity type plus, for any given type, a sequence of export format items.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Model.Serialization
{
    public interface ISerializationFormat
    {
        Type EntityType { get; }

        IEnumerable<SerializationFormatItem> GetExportFormat(Type t);

    }
}
