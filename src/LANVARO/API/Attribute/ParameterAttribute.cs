/*
 * Abstract base for method attributes that each describe one request parameter: where it comes
 * from, its position, its CLR type, its name and whether it is required. The constructor sets
 * every value, and the private setters keep them fixed afterwards.
 */
using System;

namespace CALRIBEX.LANVARO.API.Attribute
{
    public abstract class ParameterAttribute : System.Attribute
    {
        public ParameterType ParameterType { get; private set; }

        public string Name { get; private set; }

        public int Index { get; private set; }

        public Type Type { get; private set; }

        public bool IsRequired { get; private set; }

        public ParameterAttribute(ParameterType parameterType, int index, Type type, string name, bool isRequired)
        {
            this.ParameterType = parameterType;
            this.Index = index;
            this.Type = type;
            this.Name = name;
            this.IsRequired = isRequired;
        }
    }
}
