/*
 * API exception with status METHOD_NOT_ALLOWED and the fixed message "Method not allowed".
 */
#region Using Directives


#endregion Using Directives

namespace CALRIBEX.LANVARO.API
{
    public class APIMethodNotAllowedException : APIException
    {
        public APIMethodNotAllowedException(IAPIContext context) : base(StatusCode.METHOD_NOT_ALLOWED, "Method not allowed")
        {
        }
    }
}
