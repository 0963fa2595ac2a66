namespace CALRIBEX.LANVARO.API
{
    public enum Status
    {
        Success,
        Error
    }

    /// <summary>
    /// The outcome of an API call, written as the answer when the API wrote nothing itself.
    /// </summary>
    public class APIStatus
    {
        private readonly StatusCode _statusCode;

        public APIStatus(StatusCode statusCode)
            : this(statusCode, statusCode.Message)
        {
        }

        public APIStatus(StatusCode statusCode, string message)
            : this(statusCode, message, null)
        {
        }

        public APIStatus(StatusCode statusCode, string message, string stackTrace)
        {
            _statusCode = statusCode;
            Message = message;
            StackTrace = stackTrace;
        }

        /// <summary>
        /// The name of the status code, such as "path_not_found".
        /// </summary>
        public string Code
        {
            get { return _statusCode.Name; }
        }

        public Status Status
        {
            get { return _statusCode.Label; }
        }

        public string Message { get; set; }

        public string StackTrace { get; set; }

        public StatusCode GetStatusCode()
        {
            return _statusCode;
        }
    }
}
