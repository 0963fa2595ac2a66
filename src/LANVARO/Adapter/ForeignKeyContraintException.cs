/*
 * Storage exception with the type ForeignKeyContraint and an empty message of its own; Message
 * returns the inner exception's message.
 */
using System;

namespace CALRIBEX.LANVARO.Adapter
{
    public class ForeignKeyContraintException : StorageException
    {
        public ForeignKeyContraintException(Exception innerException)
            : base(SqlExceptionTypes.ForeignKeyContraint, string.Empty, innerException)
        { }

        public override string Message
        {
            get
            {
                return this.InnerException.Message;
            }
        }
    }
}
