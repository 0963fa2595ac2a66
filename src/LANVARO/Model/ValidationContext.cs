using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Container object for ValidationIssue's
    /// </summary>
    public class ValidationContext
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationContext"/> class.
        /// </summary>
        public ValidationContext()
        {
            Issues = new List<ValidationIssue>();
        }

        /// <summary>
        /// Gets or sets the issues in the validation context
        /// </summary>
        public List<ValidationIssue> Issues { get; set; }

        /// <summary>
        /// Valid exactly when no issue has been added, so a fresh context is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return Issues.Count == 0;
            }
        }

        /// <summary>
        /// The reason is built with string.Format, so literal braces in format must be doubled.
        /// </summary>
        public void Add(string propertyName, string format, params object[] parameters)
        {
            Issues.Add(new ValidationIssue(propertyName, string.Format(format, parameters)));
        }
    }

}
