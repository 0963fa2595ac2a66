/*
 * Exception that carries a validation outcome: the ValidationMode, the ValidationContext holding
 * the issues, and the assembly-qualified type name of the validated object. The constructor that
 * takes a result builds its own message from the issues and Message returns it; the other
 * constructors leave _message empty, so the base message is used.
 */
using System;
using System.Text;

namespace CALRIBEX.LANVARO.Model
{
    public class ValidationErrorsException : ModelException
    {
        private string _message;
        public ValidationErrorsException(string message)
            : base(message)
        {

        }


        public ValidationErrorsException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public ValidationErrorsException(string message, Exception innerException, ValidationMode mode) : base(message, innerException)
        {
            Mode = mode;
        }

        public ValidationErrorsException(object instance, ValidationMode mode, ValidationContext result)
        {
            Mode = mode;
            Result = result;

            if (instance != null)
            {
                ValidationType = instance.GetType().AssemblyQualifiedName;
            }

            var sb = new StringBuilder();
            foreach (var issue in Result.Issues)
            {
                // The first issue uses "{1}" without a newline, and later ones are prefixed with
                // one. Example: reasons "A" and "B" give "A", a newline, then "B".
                sb.AppendFormat(sb.Length > 0 ? "{0}{1}" : "{1}", Environment.NewLine, issue.Reason);
            }

            _message = sb.ToString();

        }
        internal ValidationErrorsException(string message, Exception innerException, ValidationMode mode, ValidationContext result) : base(message, innerException)
        {
            Mode = mode;
            Result = result;
        }


        public override string Message
        {
            get
            {
                if (string.IsNullOrEmpty(_message))
                {
                    return base.Message;
                }
                else
                {
                    return _message;
                }
            }
        }

        public ValidationMode Mode { get; private set; }
        public ValidationContext Result { get; private set; }
        public string ValidationType { get; private set; }
    }
}
