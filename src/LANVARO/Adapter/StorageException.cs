/*
 * Adapter exception that also records a SqlExceptionTypes value. The parameterless constructor
 * leaves Type at its default, and the private setter keeps it from changing after construction.
 */
using System;

namespace CALRIBEX.LANVARO.Adapter
{
    public class StorageException : AdapterException
    {
        public SqlExceptionTypes Type { get; private set; }

        public StorageException()
            : base()
        { }

        public StorageException(SqlExceptionTypes type, string message)
            : base(message)
        {
            this.Type = type;
        }

        public StorageException(SqlExceptionTypes type, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Type = type;
        }
    }
}
