namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Describes a validation issue that occured.
    /// </summary>
    public class ValidationIssue
    {

        private ValidationIssue()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationIssue"/> class.
        /// </summary>
        public ValidationIssue(string propertyName, string reason)
        {
            // Path holds the property name passed in.
            this.Path = propertyName;
            Reason = reason;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationIssue"/> class.
        /// </summary>
        public ValidationIssue(string propertyName, string propertyLabel, string reason)
        {
            this.Path = propertyName;
            PathLabel = propertyLabel;
            Reason = reason;
        }

        /// <summary>
        /// Gets or sets the name of the property that is flawed
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Set only by the three-argument constructor, and otherwise null.
        /// </summary>
        public string PathLabel { get; set; }

        /// <summary>
        /// Gets or sets the reason why the property was deemed flawed
        /// </summary>
        public string Reason { get; set; }
    }

}
