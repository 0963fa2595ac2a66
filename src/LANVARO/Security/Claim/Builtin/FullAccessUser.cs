/*
 * A claim that applies to users whose Profiles list contains "fullaccess" and, for those users,
 * denies changing the user name or approval flag, reading Profiles, and deleting or archiving the
 * user.
 */
using System;
using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.Principal;

namespace CALRIBEX.LANVARO.Security.Claim.Builtin
{
    public class FullAccessUser:Claim<User>
    {
        protected override bool CanApply(User entity)
        {
            return entity.Profiles!=null && entity.Profiles.Contains("fullaccess");
        }

        protected override void Set(CodedAccessPolicyBuilder<User> policy)
        {
            policy.DenyUpdate(i => i.UserName);
            policy.DenyRead(i => i.Profiles);
            policy.DenyUpdate(i => i.IsApproved);
            policy.DenyDelete();
            policy.DenyArchive();
        }
    }
}
