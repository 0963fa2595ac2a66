using System;

namespace CALRIBEX.LANVARO.Mapping {

	/// <summary>
	/// An exception indicates that the mapping could not be
	/// found in the policy
	/// </summary>
	public class MappingNotFoundException : MappingException {

		/// <summary>
		/// Get/sets the name of the mapping that was not found in the policy
		/// </summary>
		public string MappingName { get; private set; }

		/// <summary>
		/// Gets the exception message.
		/// </summary>
		public override string Message {
			// The message is always built from MappingName, so a message passed to a base
			// constructor is never shown; with the parameterless constructor the name is empty in
			// the text.
			get {
				return string.Format("The mapping '{0}' could not be found in the policy",
					this.MappingName);
			}
		} // Message {

		/// <summary>
		/// Creats a new MappingNotFoundException exception.
		/// </summary>
		/// <param name="mappingName">
		/// The mapping name that could not be found in the policy
		/// </param>
		public MappingNotFoundException(String mappingName) {
			this.MappingName = mappingName;
		} // MappingNotFoundException(String) {

		/// <summary>
		/// Creates MappingNotFoundException exception.
		/// </summary>
		public MappingNotFoundException() {
		}
	} // MappingNotFoundException {
}
