/*
 * Root of the security exceptions, derived from ASFException; each constructor passes its message
 * and inner exception on to the base.
 */
using CALRIBEX.ASF.Resources;
using System;

namespace CALRIBEX.ASF.Security
{
    public class SecurityException : ASFException
    {
        #region Constructors

        public SecurityException()
        {
        }


        public SecurityException(string message, Exception innerException) : base(message, innerException)
        {
        }


        public SecurityException(string message) : base(message)
        {
        }

        #endregion Constructors
    }
}
