/*
 * Authorization error whose Message always comes from ApplicationTranslation.PermissionException.
 */
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security {
	public class PermissionException : SecurityException {

		public override string Message => ApplicationTranslation.PermissionException;

	}

}
