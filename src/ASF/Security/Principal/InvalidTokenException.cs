/*
 * Not-authenticated exception with no added state; it inherits the translated Message from its
 * base.
 */
namespace CALRIBEX.ASF.Security.Principal
{
    public class InvalidTokenException : NotAuthenticatedException
    {
        #region Constructors

        public InvalidTokenException()
        {
        }

        #endregion Constructors
    }
}
