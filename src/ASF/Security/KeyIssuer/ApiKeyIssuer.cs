/*
 * Key issuer that resolves a sign-in token by looking it up with ApiKey.GetByApiKey.
 */
using CALRIBEX.ASF.Security.Principal;

namespace CALRIBEX.ASF.Security.KeyIssuer
{
    public class ApiKeyIssuer : KeyIssuer
    {
        public override ISecurityProfile GetSigninInformation(string token)
        {
            return ApiKey.GetByApiKey(token);
        }
    }
}
