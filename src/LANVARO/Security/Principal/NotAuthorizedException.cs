using System;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class NotAuthorizedException : SecurityException
    {
        public NotAuthorizedException(string messsage)
            : base(messsage)
        { }

        public NotAuthorizedException(string messsage, Exception innerException)
            : base(messsage, innerException)
        { }
    }
}
