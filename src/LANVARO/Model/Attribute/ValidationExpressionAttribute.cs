/*
 * Attaches a validation expression and its message to a property or parameter mapping.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public class ValidationExpressionAttribute : ChainedMappingAttribute
    {
        public ValidationExpressionAttribute(string expression, string message)
        {
            // Required starts true for every instance, though a named argument can change it.
            Required = true;
            Message = message;
            Expression = expression;
        }

        public string Expression { get; set; }
        public string Message { get; set; }
        public bool Required { get; set; }

        /// <summary>
        /// The expression is stored as given, without being parsed or checked here. A null Message
        /// overwrites any earlier message on the mapping.
        /// </summary>
        public override void Apply(Property instance)
        {
            instance.ValidationExpression = Expression;
            instance.ValidationMessage = Message;
        }

        public override void Apply(ParameterMapping instance)
        {
            instance.ValidationExpression = Expression;
            instance.ValidationMessage = Message;
        }
    }
}
