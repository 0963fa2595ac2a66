/*
 * Root of the security errors here; its constructors just forward message and inner exception to
 * LANVAROException.
 */
using System;

namespace CALRIBEX.LANVARO.Security {
	public class SecurityException : LANVAROException {

		public SecurityException() {

		}

		public SecurityException(string message, Exception innerException) : base(message, innerException) {

		}

		public SecurityException(string message) : base(message) {
		}

	}

}
