using System;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Eine Exception die bei der Verwendung von LINQ-Queries geworfen werden kann.
    /// </summary>
    public class QueryException : LANVAROException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message</param>
        public QueryException(string message) : base(message) { }

        /// <summary>
        /// Constructor mit Parent-Exception.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Parent-Exception</param>
        public QueryException(string message, Exception innerException) : base(message, innerException) { }
    }
}
