/*
 * A module error type derived from LANVAROException, whose constructors pass the message and inner
 * exception on to the base.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Module
{
    /// <summary>
    /// Base exception for module problems.
    /// </summary>
    public class ModuleException : LANVAROException
    {
        public ModuleException()
        {
        }

        public ModuleException(string message) : base(message)
        {
        }

        public ModuleException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
