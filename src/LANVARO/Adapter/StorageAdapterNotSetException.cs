using System;

namespace CALRIBEX.LANVARO.Adapter
{
    /// <summary>
    /// Derives from LANVAROException, not AdapterException.
    /// </summary>
    public class StorageAdapterNotSetException : LANVAROException
    {
        public StorageAdapterNotSetException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
