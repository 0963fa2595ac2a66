/*
 * Name and display label of one access policy, as listed by SecurityMapping.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class UserProfileInformation
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }
}
