/*
 * Reports a rejected password together with its reasons, each a PasswordIssue holding a name and a
 * description.
 */
using System.Collections.Generic;

namespace CALRIBEX.ASF.Security.Principal
{
    public class PasswordNotStrongException : AccountException
    {
        #region Properties

        public IEnumerable<PasswordIssue> Issues { get; private set; }

        /// <summary>
        /// Message is fixed; the specific reasons are available only through Issues.
        /// </summary>
        public override string Message
        {
            get
            {
                return "Password does not meet the requirements.";
            }
        }

        #endregion Properties

        #region Constructors

        public PasswordNotStrongException(IEnumerable<PasswordIssue> issues)
        {
            // The sequence is stored as passed, not enumerated or copied, so a lazy sequence is
            // evaluated each time Issues is enumerated.
            Issues = issues;
        }

        #endregion Constructors
    }
    public class PasswordIssue
    {
        #region Properties

        public string Name { get; set; }
        public string Description { get; set; }

        #endregion Properties
    }
}
