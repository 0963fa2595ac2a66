/*
 * Validation issue for a module type; ToString uses the module's full name and the description.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Validator {
	public class ModuleValidationIssue : ModelValidationIssue {

		public Type ModuleType {
			get;
			private set;
		}

		public ModuleValidationIssue(ModelValidationType type, Type moduleType, string description) {
			ModuleType = moduleType;
			Type = type;
			Description = description;
		}

		public override string ToString() {
			// The message ignores Type, so errors and other severities read the same.
			return String.Format("The module '{0}' is not implemented well. reason: '{1}'", ModuleType.FullName, Description);
		}

	}

}
