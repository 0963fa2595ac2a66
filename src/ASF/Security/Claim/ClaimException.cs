/*
 * Exception for claim errors, derived from ModelException, whose three constructors pass their
 * arguments straight to the base class.
 */
using CALRIBEX.ASF.Model;
using System;

namespace CALRIBEX.ASF.Security.Claim
{
    public class ClaimException : ModelException
    {
        public ClaimException() : base() { }
        public ClaimException(String message) : base(message) { }
        public ClaimException(String message, Exception innerException) : base(message, innerException) { }
    }
}
