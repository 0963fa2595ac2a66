using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.API.RPC.Model;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;

namespace Example
{
    /// <summary>
    /// JSON-RPC calls that need no token.
    /// </summary>
    public class AccountApi : RpcApi, IAnonymousApi
    {
        /// <summary>
        /// Gives the access and refresh tokens of the user with the name and password.
        /// </summary>
        public GeneratedToken SignIn(string userName, string password)
        {
            var user = User.GetByUsernameAndPassword(userName, password);
            if (user == null || !user.IsAllowedLogin())
            {
                throw new RpcException("The user name or password is incorrect.", ExceptionStatus.NotAuthenticated);
            }
            user.OnLoginSuccess();
            return KeyIssuerStore.GenerateToken("user", user.GetSecurityProfile());
        }
    }
}
