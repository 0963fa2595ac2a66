/*
 * Account failure that carries each failed password requirement in Issues, so callers can list
 * them. Message is a fixed English sentence and is not translated.
 */
using System.Collections.Generic;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class PasswordNotStrongException : AccountException
    {
        public IEnumerable<PasswordIssue> Issues { get; private set; }

        public PasswordNotStrongException(IEnumerable<PasswordIssue> issues)
            : base()
        {
            this.Issues = issues;
        }

        public override string Message
        {
            get { return "Password does not meet the requirements."; }
        }
    }
}
