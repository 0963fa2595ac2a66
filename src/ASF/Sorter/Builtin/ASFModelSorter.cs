using CALRIBEX.ASF.Security.Principal;

namespace CALRIBEX.ASF.Sorter.Builtin
{
    /// <summary>
    /// The ASF model sorter that sorts all entities by a default order.
    /// </summary>
    public sealed class ASFModelSorter : ModelSorter
    {
        /// <summary>
        /// Sorts the specified instance and apply rules in specific order.
        /// </summary>
        protected override void Sort()
        {
            // User properties are given indexes 0 to 11 in this order; other User properties get
            // int.MaxValue and sort after them.
            SetOrder <User>()
                .ThenBy(i => i.EmailAddress)
                .ThenBy(i => i.UserName)
                .ThenBy(i => i.Profile)
                .ThenBy(i => i.IsNotified)
                .ThenBy(i => i.IsLockedOut)
                .ThenBy(i => i.FailedPasswordAttemptCount)
                .ThenBy(i => i.LastLockoutDate)
                .ThenBy(i => i.PasswordExpired)
                .ThenBy(i => i.IssuedDate)
                .ThenBy(i => i.LastLoginDate)
                .ThenBy(i => i.CreatedDate)
                .ThenBy(i => i.LastSavedDate);
        }
    }
}
