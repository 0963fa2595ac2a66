/*
 * Resolves a user token: it decrypts the token into a TokenData and loads the User by its ID. The
 * user is accepted only while their issued date, formatted as yyyy-M-d h:m:s, still equals the
 * token's ValidityTimeStamp, so changing that date rejects tokens that carry the old value. A
 * missing user or a mismatch throws InvalidTokenException.
 */
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Security.Principal;
using System;

namespace CALRIBEX.ASF.Security.KeyIssuer
{
    public class UserKeyIssuer : KeyIssuer
    {
        public override ISecurityProfile GetSigninInformation(string token)
        {
            var data = TokenGenerator.Decrypt<TokenData>(token);
            var user = EntityStore.Load<User>(data.ID);

            if(user != null)
            {
                if(String.Equals(user.GetIssuedDate().ToString("yyyy-M-d h:m:s"), data.ValidityTimeStamp) == false)
                {
                    throw new InvalidTokenException();
                }
                return user;
            }
            throw new InvalidTokenException();
        }
    }
}
