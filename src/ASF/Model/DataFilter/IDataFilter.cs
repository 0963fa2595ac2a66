/*
 * CanApply tests whether a filter supports a type; Apply takes an untyped base query and returns
 * another IQueryable.
 */
using System;
using System.Linq;

namespace CALRIBEX.ASF.Model.DataFilter
{
    public interface IDataFilter
    {
        bool CanApply(Type t);
        IQueryable Apply(IQueryable baseQuery);
    }
}
