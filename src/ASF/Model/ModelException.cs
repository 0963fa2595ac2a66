/*
 * General exception for model errors, passing its message and inner exception straight to the
 * ASFException constructors.
 */
using System;

namespace CALRIBEX.ASF.Model
{
    public class ModelException : ASFException
    {
        public ModelException()
        {
        }

        public ModelException(string message)
            : base(message)
        {
        }

        public ModelException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
