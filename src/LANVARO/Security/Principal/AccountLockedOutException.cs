/*
 * Account error whose Message always comes from ApplicationTranslation.AccountLockedOutException.
 */
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal {

	public class AccountLockedOutException : AccountException {

		public override string Message => ApplicationTranslation.AccountLockedOutException;

	}

}
