/*
 * Name and description of one password requirement that a candidate failed.
 */
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class PasswordIssue
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
