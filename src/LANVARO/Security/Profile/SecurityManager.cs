/*
 * Configures an access profile by chaining allow-calls for User and ApiKey, with User also
 * permitted two named methods.
 */
using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Security.Profile;
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Security.Profile
{
    public class SecurityManager : CodedAccessProfile
    {
        protected override void Configure()
        {
            this.Set<User>().AllowAllRead().AllowAllUpdate().AllowAllCreate().AllowArchive()
                .AllowMethod<User>(i => i.ResendWelcomeMessage()).AllowMethod<User>(i => i.Reset());

            // ApiKey gets the same four grants as User, but no method grants.
            this.Set<ApiKey>().AllowAllRead().AllowAllUpdate().AllowAllCreate().AllowArchive();
        }
    }
}
