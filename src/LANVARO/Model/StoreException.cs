using System;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Eine allgemeine Exception für die StoreZugriffe.
    /// </summary>
    public class StoreException : LANVAROException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StoreException() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message</param>
        public StoreException(string message) : base(message) { }

        /// <summary>
        /// Constructor mit Parent-Exception.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Parent-Exception</param>
        public StoreException(string message, Exception innerException) : base(message ,innerException) { }
    }

    /// <summary>
    /// Eine Exception die geworfen wird wenn ein Objekt nicht gefunden wurde.
    /// </summary>
    public class ObjectNotFoundException : StoreException 
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ObjectNotFoundException() : base(ApplicationTranslation.ObjectNotFound) { }   
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message</param>
        public ObjectNotFoundException(string message) : base(message) { }

        /// <summary>
        /// Constructor mit Parent-Exception.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Parent-Exception</param>
        public ObjectNotFoundException(string message, Exception innerException) : base(message, innerException) { }
    }


    /// <summary>
    /// Eine Exception die geworfen wird wenn versucht wird Referenzen auf ein ungespeichertes Objekt zu legen.
    /// </summary>
    public class UnsavedEntityException : StoreException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UnsavedEntityException() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message</param>
        public UnsavedEntityException(string message) : base(message) { }

        /// <summary>
        /// Constructor mit Parent-Exception.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Parent-Exception</param>
        public UnsavedEntityException(string message, Exception innerException) : base(message, innerException) { }
    }

}
