using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute {
	///<summary>
	/// Attribute for configuring Format for value items or parameters
	///</summary>
	[AttributeUsage(AttributeTargets.Property|
			AttributeTargets.Parameter)]
	public class FormatStringAttribute : ChainedMappingAttribute
	{
		public FormatStringAttribute(String formatString){
			this.FormatString = formatString;
		}
		///<summary>
		/// The format string
		///</summary>
		public String FormatString { get ; private set ; }
		/// <summary>
		/// Property and relation both get the same string; other mapping kinds keep the empty base
		/// Apply and ignore it.
		/// </summary>
		public override void Apply(Property instance)
		{
			instance.FormatString = this.FormatString;
		}
		public override void Apply(Relation instance)
		{
			instance.FormatString = this.FormatString;
		}

	}
}
