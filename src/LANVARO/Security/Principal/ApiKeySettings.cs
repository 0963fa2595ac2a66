/*
 * Settings holder for API keys with one Enabled flag marked PersistedState.
 */
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Security.Principal {

	public class ApiKeySettings {

		[PersistedState()]
		public virtual bool Enabled { get; set; }

	}

}
