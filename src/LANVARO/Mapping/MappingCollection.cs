/*
 * Named List<T> subtype that adds no members of its own.
 */
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Mapping
{
    public class MappingCollection<T> : List<T>
    {}
}
