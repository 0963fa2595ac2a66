/*
 * Exception for query failures; it always takes a message and can wrap the exception that caused
 * it.
 */
using System;

namespace CALRIBEX.ASF.Model
{
    public class QueryException : ASFException
    {
        public QueryException(string message)
            : base(message)
        {
        }

        public QueryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
