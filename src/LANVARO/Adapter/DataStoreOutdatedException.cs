/*
 * Storage exception whose Message is always the translated outdated-store text, whatever message
 * or inner exception was passed. The SQL exception type is still kept.
 */
using System;

namespace CALRIBEX.LANVARO.Adapter
{
    public class DataStoreOutdatedException : StorageException
    {
        public DataStoreOutdatedException() 
        { }

        public DataStoreOutdatedException(SqlExceptionTypes type) : base(type, string.Empty)
        { }

        public DataStoreOutdatedException(SqlExceptionTypes type, Exception innerException)
            : base(type, string.Empty, innerException)
        { }

        public override string Message
        {
            get
            {
                return Resources.ApplicationTranslation.DataStoreOutdatedException;
            }
        }
    }
}
