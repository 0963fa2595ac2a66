/*
 * Account error whose Message always comes from ApplicationTranslation.AccountNotExistException.
 */
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal {

	public class AccountNotExistException : AccountException {

		public override string Message => ApplicationTranslation.AccountNotExistException;

	}

}
