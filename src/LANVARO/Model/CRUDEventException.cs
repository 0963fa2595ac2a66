/*
 * A ModelException subtype with the three usual constructors; Entity's notification wrappers
 * rethrow ModelExceptions rather than wrapping them.
 */
using System;

namespace CALRIBEX.LANVARO.Model
{
    public class CRUDEventException : ModelException
	{
		public CRUDEventException() : base()
		{
		}
		public CRUDEventException(string message) : base(message)
		{
		}
		public CRUDEventException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
