using System;

namespace CALRIBEX.LANVARO.Mapping {

	/// <summary>
	/// A base class for mappings in the meta model
	/// </summary>
	public abstract class MetaMapping : PolicyMapping {

		/// <summary>
		/// Internal constructors keep subclasses of the meta model inside this assembly.
		/// </summary>
		internal MetaMapping() { }
		internal MetaMapping(Type typeInformation) : base(typeInformation) { }
	} // MetaMapping {
} // CALRIBEX.LANVARO.Mapping {
