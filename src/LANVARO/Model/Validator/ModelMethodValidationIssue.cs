/*
 * Validation issue naming an entity type and a method; ToString uses could-not-add wording for
 * errors and not-implemented-well wording otherwise.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Validator {
	public class ModelMethodValidationIssue : ModelValidationIssue {

        public ModelMethodValidationIssue(Type entityType, ModelValidationType type, string methodName, string description) {
			EntityType = entityType;
			Type = type;
			MethodName = methodName;
			Description = description;
		}

        public Type EntityType {
			get;
			set;
		}

		public string MethodName {
			get;
			set;
		}

		public override string ToString() {
			if (Type == ModelValidationType.Error) {
                // Unlike the entity issue, the method name is always included, even when it is
                // null or empty.
                return string.Format("{0}: Could not add method {1}.{2}, reason: {3}", Type, EntityType, MethodName, Description);
			}

			return String.Format("{0}: {1}.{2} is not implemented well, reason: {3}", Type, EntityType, MethodName, Description);
		}

	}

}
