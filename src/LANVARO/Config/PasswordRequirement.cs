/*
 * One password rule: a regular expression plus a name, a description and error text. The
 * parameterless constructor leaves all four null. SecurityConfiguration builds rules from XML
 * through the four-argument constructor, whose arguments come in regex, name, description, error
 * order.
 */
#region Using Directives


#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    public class PasswordRequirement
    {
        public PasswordRequirement()
        {
        }

        public PasswordRequirement(string regex, string name, string description, string errorDescription)
        {
            RegEx = regex;
            Name = name;
            Description = description;
            ErrorDescription = errorDescription;
        }

        public string RegEx { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ErrorDescription { get; set; }
    }
}
