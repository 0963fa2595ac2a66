#region Using Directives

using System;
using System.Collections.Generic;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// Password rules, token lifetime and helper types.
    /// </summary>
    public class SecurityConfiguration
    {
        public SecurityConfiguration()
        {
            PasswordRequirements = new List<PasswordRequirement>();
        }

        public List<PasswordRequirement> PasswordRequirements { get; set; }

        public Type PasswordGeneratorType { get; set; }
        public int TokenExpirationDuration { get; set; }
        public Type PasswordValidatorType { get; set; }

        public bool EnableProfileCache { get; set; }
    }
}
