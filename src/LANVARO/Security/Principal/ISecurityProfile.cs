using System;
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Security.Principal
{
    /// <summary>
    /// Describes the requirements to be valid to login with LANVARO.Security
    /// </summary>
    public interface ISecurityProfile
    {
        /// <summary>
        /// Should be mapped as primary key.
        /// </summary>
        Guid ID { get; }

        string Name { get; }

        /// <summary>
        /// Translate profile claim to lists of strings (Password, Role assignment...)
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> GetProfiles();

        /// <summary>
        /// Pass the date of the user identities creation.
        /// </summary>
        /// <returns></returns>
        DateTime GetIssuedDate();


        /// <summary>
        /// Should return the login name of the user identity.
        /// </summary>
        /// <returns></returns>
        string GetShortName();

        /// <summary>
        /// Should return if this identity is valid to log in.
        /// </summary>
        /// <returns></returns>
        bool IsAllowedLogin();
    }
}
