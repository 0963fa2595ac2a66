/*
 * Base for validation issues: a severity type and a description, settable only by subclasses.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Validator
{
    public abstract class ModelValidationIssue
    {
        
        public ModelValidationType Type {
            get;
            protected set;
        }

        public string Description {
            get;
            protected set;
        }

    }
    
}
