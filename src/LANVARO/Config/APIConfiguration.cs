/*
 * API switches for CORS, compression and error details, plus a check of request origins against a
 * configured list.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class APIConfiguration
    {
        public bool AllowAllOrigins { get; set; }
        public bool AllowAllCORSHeaders { get; set; }
        public bool EnableCompression { get; set; }
        public bool SendErrorDetailsInMessageBody { get; set; }

        /// <summary>
        /// AllowAllOrigins wins outright. Otherwise the origin must equal a non-empty Url exactly,
        /// ignoring case, so a trailing slash on one side fails. A null list or a null origin gives
        /// false.
        /// </summary>
        public bool IsOriginAllowed(string origin)
        {
            if (AllowAllOrigins)
                return true;
            if (AllowedOrigins != null)
            {
                foreach (var o in AllowedOrigins)
                {
                    if (!string.IsNullOrEmpty(o.Url) && string.Equals(o.Url, origin, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        public List<APIAllowedOrigin> AllowedOrigins { get; set; }
    }
}
