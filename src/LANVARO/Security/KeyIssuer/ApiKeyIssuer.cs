/*
 * Authenticates requests by API key: the token is looked up as a stored ApiKey, which also serves
 * as the sign-in profile, and access needs a found key and enabled settings and must pass an
 * address check.
 */
using CALRIBEX.LANVARO.Security.Principal;
using System;

namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public class ApiKeyIssuer : KeyIssuer
    {
        public override ISecurityProfile GetSigninInformation(string token)
        {
            return ApiKey.GetByApiKey(token);
        }

        public override bool HasAccess(API.IAPIContext context, string token)
        {
            ApiKey apiKey = ApiKey.GetByApiKey(token);

            if (apiKey == null)
                return false;

            if (apiKey.Settings == null || !apiKey.Settings.Enabled)
                return false;

            // A non-empty allow list decides on its own and the ban list is then ignored;
            // otherwise an empty remote address passes, and a listed banned address fails.
            if ((apiKey.AllowedAddresses != null) && (apiKey.AllowedAddresses.Count > 0))
                return apiKey.AllowedAddresses.Contains(context.Request.RemoteIpAddress);
                
            return ((apiKey.BannedAddresses == null) || (String.IsNullOrEmpty(context.Request.RemoteIpAddress)) || (!apiKey.BannedAddresses.Contains(context.Request.RemoteIpAddress)));
        }
    }
}
