/*
 * Holds an authentication scheme and token, either parsed from one "type token" string or given
 * separately; ToString joins them back with one space.
 */
using System;
using System.Security.Principal;

using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.DataFilter;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Security {
	public class AuthenticationToken {

		public AuthenticationToken(string tokenData) {

			if (!string.IsNullOrEmpty(tokenData)) {

				// Splits at the first space: "Bearer abc def" gives Type "Bearer" and Token "abc
				// def"; with no space, a leading space or empty input, both stay null.
				int p = tokenData.IndexOf(" ");

				if (p > 0) {

					Type = tokenData.Substring(0, p);
					Token = tokenData.Substring(p + 1);

				}

			}

		}

		public AuthenticationToken(string type, string tokenData) {

			Type = type;
			Token = tokenData;

		}

		public string Type {
			get;
			private set;
		}

		public string Token {
			get;
			private set;
		}

		public override string ToString() {
			return string.Format("{0} {1}", Type, Token);
		}

	}

}
