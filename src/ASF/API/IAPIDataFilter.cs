/*
 * Defines a contract that tests whether a data filter applies to a context and content pointer,
 * and returns that filter.
 */
using CALRIBEX.ASF.Model.DataFilter;
using CALRIBEX.ASF.Model.ItemProvider;
using System.Collections.Concurrent;
using System.Reflection.Emit;

namespace CALRIBEX.ASF.API
{
    public interface IAPIDataFilter
    {
        bool CanApply(IAPIContext context, ContentPointer pointer);
        IDataFilter GetFilter();
    }
}
