/*
 * Carries a single settable license key string as the response data.
 */
using System;

namespace CALRIBEX.LANVARO.Registration 
{
    public class RegistrationResponse
    {
        public String LicenseKey
        {
            get;
            set;
        }
    }
}
