/*
 * JSON payload of a token: the user ID, the issue-date string checked at sign-in, and whether this
 * is a refresh token.
 */
using System;
using Newtonsoft.Json;

namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public class TokenData
    {
        public Guid ID { get; set; }

        public string ValidityTimeStamp { get; set; }

        public bool Refresh { get; set; }
    }
}
