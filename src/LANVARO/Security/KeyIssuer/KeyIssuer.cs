/*
 * Base class for key issuers: subclasses read tokens and check access, while GenerateKey builds an
 * access and refresh token pair from the user's ID and issue date.
 */
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Security.Principal;

namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public abstract class KeyIssuer:IKeyIssuer
    {
        public abstract ISecurityProfile GetSigninInformation(string token);
        public abstract bool HasAccess(IAPIContext context, string token);

        public virtual GeneratedToken GenerateKey(ISecurityProfile user)
        {
            var data=new TokenData();
            if (user != null)
            {
                data.ID = user.ID;
                // The formatted issue date is carried in the token so that sign-in can compare it
                // against the user's current issue date.
                data.ValidityTimeStamp = user.GetIssuedDate().ToString("yyyy-M-d h:m:s");
            }

            // The configured duration is in minutes, so 30 becomes 1800 seconds; the refresh token
            // lasts 60 days, which is 5,184,000 seconds.
            var expirationLimit = Application.Current.Configuration.Security.TokenExpirationDuration*TokenGenerator.MINUTE;
            var token = new GeneratedToken
            {
                Expires = expirationLimit,
                AccessToken = TokenGenerator.Encrypt(data, expirationLimit),
                RefreshToken = TokenGenerator.Encrypt(new TokenData { ID = data.ID, ValidityTimeStamp = data.ValidityTimeStamp, Refresh = true }, TokenGenerator.DAY*60)
            };

            return token;
        }
    }
}
