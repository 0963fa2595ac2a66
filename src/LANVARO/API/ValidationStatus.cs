/*
 * An INVALID_STATE status whose message is the translated invalid-object text. It carries a copy
 * of the issues collected in the given validation context.
 */
#region Using
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Resources;
using System.Collections.Generic;
#endregion
namespace CALRIBEX.LANVARO.API
{
    public class ValidationStatus : APIStatus
    {
        public ValidationStatus(StatusCode code, ValidationContext context)
            : base(StatusCode.INVALID_STATE)
        {
            this.Message = ApplicationTranslation.InvalidObjectState;
            this.Issues = new List<ValidationIssue>();
            // The issues are copied into a new list, so later changes to the context's list do not
            // change this status.
            this.Issues.AddRange(context.Issues);
        }
        
        public List<ValidationIssue> Issues { get; set; }
    }
}
