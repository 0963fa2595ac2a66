/*
 * Marks a method with a description of one query-string parameter. Several can be stacked on a
 * method, and each one fixes ParameterType to QueryString.
 */
using System;

namespace CALRIBEX.LANVARO.API.Attribute
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class QueryStringParameterAttribute : ParameterAttribute
    {
        public QueryStringParameterAttribute(int index, Type type, string name, bool isRequired) 
            : base(ParameterType.QueryString, index, type, name, isRequired)
        {
        }
    }
}
