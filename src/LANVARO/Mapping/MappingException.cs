using System;

namespace CALRIBEX.LANVARO.Mapping {
	/// <summary>
	/// A base exception for any mapping exceptions that occur
	/// </summary>
	public class MappingException : LANVAROException {

		/// <summary>
		/// Creates a new Exception
		/// </summary>
		public MappingException() {
		}

		/// <summary>
		/// Creates a new Exception
		/// </summary>
		public MappingException(string message) : base(message) {
		}

		/// <summary>
		/// Creates a new Exception
		/// </summary>
		public MappingException(string message, Exception innerException) : base(message, innerException) {
		}
	}
}
