/*
 * Key issuer for User entities: it signs in by decrypting the token and loading the user. It
 * accepts the token only if the token is not a refresh token and its stored issue-date string
 * matches the user's current one.
 */
using System;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;

namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public class UserKeyIssuer : KeyIssuer
    {
        public override ISecurityProfile GetSigninInformation(string token)
        {
            var data = TokenGenerator.Decrypt<TokenData>(token);
            EntityStore.BeginTransaction();
            var user = EntityStore.Load<User>(data.ID);
            if (user != null && !data.Refresh)
            {
                // Because the stored string must match exactly, changing the user's issued date
                // invalidates every token issued before the change.
                if (!string.Equals(user.GetIssuedDate().ToString("yyyy-M-d h:m:s"), data.ValidityTimeStamp))
                {
                    throw new InvalidTokenException();
                }
                return user.GetSecurityProfile();
            }

            throw new InvalidTokenException();
        }

        public override bool HasAccess(IAPIContext context, string token)
        {
            return true;
        }
    }
}
