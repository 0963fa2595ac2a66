using System;

namespace CALRIBEX.ASF.Security.Principal
{
    public class NotAuthorizedException : SecurityException
    {
        #region Constructors

        public NotAuthorizedException(string messsage)
            : base(messsage)
        {
        }

        public NotAuthorizedException(string messsage, Exception innerException) : base(messsage, innerException)
        {
        }

        #endregion Constructors
    }
}
