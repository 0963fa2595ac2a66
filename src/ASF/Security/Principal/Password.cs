/*
 * Holds a password hash together with its salt, as returned by HashPassword.
 */
namespace CALRIBEX.ASF.Security.Principal
{
    public class Password
    {
        #region Properties

        public string PasswordHash { get; set; }

        public string Salt { get; set; }

        #endregion Properties
    }
}
