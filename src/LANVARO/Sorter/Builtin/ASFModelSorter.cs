/*
 * Sets the order of User and ApiKey properties; ModelSorter's constructor calls Sort, so the order
 * exists as soon as the sorter is created.
 */
using System.Linq;
using CALRIBEX.LANVARO.Security.Principal;
namespace CALRIBEX.LANVARO.Sorter.Builtin {
	public sealed class ASFModelSorter : ModelSorter {
		protected override void Sort() {

			SetOrder<User>()
				.ThenBy(i => i.IsApproved)
				.ThenBy(i => i.UserName)
				.ThenBy(i => i.EmailAddress)
				.ThenBy(i => i.LastLoginDate)
				.ThenBy(i => i.IsNotified)
				.ThenBy(i => i.IsLockedOut)
				.ThenBy(i => i.FailedPasswordAttemptCount)
				.ThenBy(i => i.LastLockoutDate)
				.ThenBy(i => i.PasswordExpired)
				.ThenBy(i => i.IssuedDate)
				.ThenBy(i => i.Profiles);

			// Properties not listed get index int.MaxValue and sort after these.
			SetOrder<ApiKey>()
				.ThenBy(i => i.Name)
				.ThenBy(i => i.Key)
				.ThenBy(i => i.Settings)
				.ThenBy(i => i.AllowedAddresses)
				.ThenBy(i => i.BannedAddresses);

		}
	}
}
