/*
 * Validation issue tied to an entity type and, optionally, a property; ToString picks one of four
 * messages.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Validator {
	public class ModelEntityValidationIssue : ModelValidationIssue {

		public ModelEntityValidationIssue(Type entityType, ModelValidationType type, string propertyName, string description) {
			EntityType = entityType;
			Type = type;
			PropertyName = propertyName;
			Description = description;
		}

		public Type EntityType {
			get;
			set;
		}

		public string PropertyName {
			get;
			set;
		}

		public override string ToString() {
			// Errors use the could-not-add wording; any other type uses the not-implemented-well
			// wording.
			if (Type == ModelValidationType.Error) {
				// A null or empty property name switches to the type-only wording, for example
				// "Could not add type" instead of "Could not add property Type.Name".
				if (!String.IsNullOrEmpty(PropertyName)) {
					return String.Format("{0}: Could not add property {1}.{2}, reason: {3}", Type, EntityType, PropertyName, Description);
				} else {
					return String.Format("{0}: Could not add type {1}, reason: {2}", Type, EntityType, Description);
				}
			}

			if (!String.IsNullOrEmpty(PropertyName)) {
				return String.Format("{0}: {1}.{2} is not implemented well, reason: {3}", Type, EntityType, PropertyName, Description);
			} else {
				return String.Format("{0}: {1} is not implemented well, reason: {2}", Type, EntityType, Description);
			}
		}

	}

}
