/*
 * Attaches a validation expression and its message to a property or parameter mapping.
 */
using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Property|AttributeTargets.Parameter)]
	public class ValidationExpressionAttribute:ChainedMappingAttribute
	{
		public ValidationExpressionAttribute(String expression,String message){
			// Apply copies only Expression and Message; Required stays on the attribute for code
			// that reads it directly.
			this.Required=true;
			this.Message=message;
			this.Expression=expression;
		}
		public String Expression{get;set;}

		public String Message { get; set; }

		public Boolean Required{ get; set; }

        public override void Apply(Property instance)
        {
            instance.ValidationExpression = this.Expression;
            instance.ValidationMessage = this.Message;
        }
		public override void Apply(ParameterMapping instance)
		{
			instance.ValidationExpression = this.Expression;
			instance.ValidationMessage = this.Message;
		}
	}
}
