using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Wird allgemein für Exceptions innerhalb des Models benutzt.
    /// </summary>
    public class ModelException : LANVAROException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ModelException() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message</param>
        public ModelException(string message) : base(message) { }

        /// <summary>
        /// Constructor mit Parent-Exception.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Parent-Exception</param>
        public ModelException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
