/*
 * Marks a method with a description of one header parameter. Several can be stacked on a method,
 * and each one fixes ParameterType to Header.
 */
using System;

namespace CALRIBEX.LANVARO.API.Attribute
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class HeaderParameterAttribute : ParameterAttribute
    {
        public HeaderParameterAttribute(int index, Type type, string name, bool isRequired) 
            : base(ParameterType.Header, index, type, name, isRequired)
        {
        }
    }
}
