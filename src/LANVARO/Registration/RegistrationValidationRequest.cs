/*
 * Adds a settable key string to the inherited host and application ID.
 */
using System;

namespace CALRIBEX.LANVARO.Registration
{
    public class RegistrationValidationRequest
        : RegistrationRequest
    {
        public String Key
        {
            get;
            set;
        }
    }
}
