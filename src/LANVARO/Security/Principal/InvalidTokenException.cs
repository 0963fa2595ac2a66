/*
 * Authentication failure type for an invalid token, with no extra state.
 */
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class InvalidTokenException : NotAuthenticatedException
    {
        public InvalidTokenException()
            : base()
        {
        }
    }
}
