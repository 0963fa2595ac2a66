/*
 * Base for authentication failures. Message always returns the translated text, so the literal
 * passed along with an inner exception never appears through Message.
 */
using System;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class NotAuthenticatedException : AccountException
    {
        public NotAuthenticatedException()
            : base()
        { }

        public NotAuthenticatedException(Exception innerException)
            : base("Not Authenticated. Please authenticate first.", innerException)
        { }

        public override string Message
        {
            get { return ApplicationTranslation.NotAuthenticatedException; }
        }
    }
}
