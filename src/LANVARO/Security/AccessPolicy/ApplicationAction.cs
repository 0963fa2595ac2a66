using System;

namespace CALRIBEX.LANVARO.Security.AccessPolicy
{

    /// <summary>
    /// Defines a list of possible Actions contained by the <see cref="IAccessPolicy"/>.
    /// </summary>
    /// <remarks>Can be used as type of <see cref="Enum"/>.</remarks>
    [Flags]
    public enum ApplicationAction
    {

        /// <summary>
        /// No Access.
        /// </summary>
        None = 0,

        /// <summary>
        /// Create action.
        /// </summary>
        Create = 1,

        /// <summary>
        /// Read action.
        /// </summary>
        Read = 2,

        /// <summary>
        /// Update action.
        /// </summary>
        Update = 4,

        /// <summary>
        /// Delete action
        /// </summary>
        Delete = 8,

        /// <summary>
        /// Execute action
        /// </summary>
        Execute = 16
    }

}
