/*
 * Access profile that grants read, update, create and archive on users and API keys, plus the
 * ResendWelcomeMessage and Reset methods on users.
 */
using CALRIBEX.LANVARO.Security.Principal;

namespace CALRIBEX.LANVARO.Security.AccessPolicy.BuiltIn
{
	public class SecurityManager : CodedAccessProfile
	{
        protected override void Configure()
		{
			Set<User>()
				.AllowAllRead()
				.AllowAllUpdate()
                .AllowAllCreate()
                .AllowArchive()
                .AllowMethod(i => i.ResendWelcomeMessage())
                .AllowMethod(i => i.Reset());

            // No method calls are granted on API keys.
            Set<ApiKey>()
                .AllowAllRead()
                .AllowAllUpdate()
                .AllowAllCreate()
                .AllowArchive();
        }
	}
}
