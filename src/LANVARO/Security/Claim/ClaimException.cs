/*
 * Exception for claim errors, derived from ModelException, whose constructors pass the message and
 * inner exception through to the base.
 */
using System;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Security.Claim
{
    public class ClaimException:ModelException
    {
        public ClaimException()
        {}

        public ClaimException(string message)
            : base(message)
        {}

        public ClaimException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
