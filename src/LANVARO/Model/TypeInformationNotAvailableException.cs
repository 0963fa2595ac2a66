/*
 * Specialised ConfigurationErrorException whose three constructors pass message and inner
 * exception straight to the base.
 */
using System;

namespace CALRIBEX.LANVARO.Model
{
    public class TypeInformationNotAvailableException : CALRIBEX.LANVARO.Config.ConfigurationErrorException
    {
        public TypeInformationNotAvailableException()
            : base()
        {
        }

        public TypeInformationNotAvailableException(string message)
            : base(message)
        {
        }

        public TypeInformationNotAvailableException(String message, Exception exception)
            : base(message, exception)
        {
        }
    }
}
