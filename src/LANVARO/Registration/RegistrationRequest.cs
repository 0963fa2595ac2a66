/*
 * Two settable strings, a host and an application ID, carried together as one request.
 */
using System;

namespace CALRIBEX.LANVARO.Registration 
{
    public class RegistrationRequest
    {
        public String Host
        {
            get;
            set;
        }

        public String ApplicationID
        {
            get;
            set;
        }
    }
}
