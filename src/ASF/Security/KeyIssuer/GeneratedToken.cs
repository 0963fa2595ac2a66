/*
 * Access token, refresh token and expiry value returned by KeyIssuerStore.GenerateToken.
 */
namespace CALRIBEX.ASF.Security.KeyIssuer
{
    public class GeneratedToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public int Expires { get; set; }
    }
}
