/*
 * Collects validation issues of every kind in one list; the Add methods wrap their arguments in
 * entity, method or module issue objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALRIBEX.LANVARO.Model.Validator {
	public class ModelValidationResult {
		public ModelValidationResult() {
			Issues = new List<ModelValidationIssue>();
		}

		public List<ModelValidationIssue> Issues {
			get;
			set;
		}

		public IEnumerable<ModelValidationIssue> Errors {
			get {
				return Issues.Where(i => i.Type == ModelValidationType.Error);
			}
		}

		/// <summary>
		/// Any issue, including non-error ones, makes IsValid false, while HasErrors counts only
		/// issues of type Error.
		/// </summary>
		public bool IsValid {
			get {
				return Issues.Count == 0;
			}
		}

		public bool HasErrors {
			get {
				return Issues.Where(i => i.Type == ModelValidationType.Error).Count() > 0;
			}
		}

        public void AddModuleIssue(ModelValidationType type, Type moduleType, string description){
            this.Issues.Add(new ModuleValidationIssue(type, moduleType, description));
        }

        public void AddMethodIssue(ModelValidationType type, Type entityType, string methodName, string description) {
            this.Issues.Add(new ModelMethodValidationIssue(entityType, type, methodName, description));
        }

        /// <summary>
        /// Note the argument order: severity comes first here, but the issue constructors take the
        /// entity type first.
        /// </summary>
        public void Add(ModelValidationType type, Type entityType, string propertyName, string description) {
            this.Issues.Add(new ModelEntityValidationIssue(entityType, type, propertyName, description));
        }

		/// <summary>
		/// Adds an entity-level issue with a null property name, which gives the type-only message.
		/// </summary>
		public void Add(ModelValidationType type, Type entityType, string description) {
            this.Issues.Add(new ModelEntityValidationIssue(entityType, type, null, description));
        }

	}

}
