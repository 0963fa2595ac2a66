/*
 * Groups three settable strings, a URL, a version and an authorization token, with no validation
 * or behaviour.
 */
using System;

namespace CALRIBEX.LANVARO.Registration 
{
    public class SigninData
    {
        public String Url 
        { 
            get; 
            set; 
        }

        public String Version
        {
            get;
            set;
        }

        public String AuthorizationToken
        {
            get;
            set;
        }
    }
}
