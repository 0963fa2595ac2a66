/*
 * Account error with a fixed English Message for an unapproved account.
 */
namespace CALRIBEX.LANVARO.Security.Principal {

	public class AccountNotApprovedException : AccountException {

		public override string Message => "Account not approved";

	}

}
