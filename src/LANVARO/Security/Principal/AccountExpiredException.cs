/*
 * Account error with a fixed English Message about an expired password.
 */
namespace CALRIBEX.LANVARO.Security.Principal {

	public class AccountExpiredException : AccountException {

		public override string Message => "Your password has been expired";

	}

}
