/*
 * Store exception raised around adapter work, with a Message that falls back to other text when
 * none was given.
 */
using System;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Adapter
{
    public class AdapterException : StoreException
    {
        public AdapterException() 
        {
        }

        public AdapterException(string message)
            : base(message)
        {
        }

        public AdapterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The order is: the exception's own message if set; otherwise, with no inner exception,
        /// the translated adapter text filled with "Unknown"; otherwise the inner exception's
        /// message.
        /// </summary>
        public override string Message
        {
            get
            {
                if (!string.IsNullOrEmpty(base.Message))
                {
                    return base.Message;
                }
                else if (this.InnerException == null)
                {
                    return string.Format(Resources.ApplicationTranslation.AdapterInteractionException, "Unknown");
                }
                return this.InnerException.Message;
            }
        }
    }
}
