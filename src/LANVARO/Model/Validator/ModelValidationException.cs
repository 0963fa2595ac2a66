/*
 * Model exception whose message is built once, in the constructor, from a header line plus one
 * line per issue's ToString.
 */
using System.Collections.Generic;
using System.Text;

namespace CALRIBEX.LANVARO.Model.Validator {
	public class ModelValidationException : ModelException {
		
		private string _message;

		public ModelValidationException(IEnumerable<ModelValidationIssue> issues){
			
			this.Issues = issues;
			
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("Your model contains errors, review the list below.");
			// Issues is enumerated here, so a lazy sequence is read at construction.
			foreach (ModelValidationIssue issue in Issues) {
				builder.AppendLine(issue.ToString());
			}

			_message = builder.ToString();

		}

		public IEnumerable<ModelValidationIssue> Issues {
			get;
			private set;
		}

		public override string Message => _message;
	}
}
