using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	/// <summary>
	/// Marks the property as an identifier.
	/// </summary>
	/// <remarks>Identifiers are always readonly; runtime</remarks>
	[AttributeUsage(AttributeTargets.Property)]
	public class IdentifierAttribute : ChainedMappingAttribute
	{
		public String Name { get; set; }
		/// <summary>
		/// Identifiers are read-only on the mapping whatever the property itself allows.
		/// </summary>
		public override void Apply(Property instance)
		{
			instance.CanRead = true;
			instance.CanWrite = false;
			// An empty or null Name keeps the store name the mapping already has.
			if (!String.IsNullOrEmpty(this.Name))
			{
				instance.StoreName = this.Name;
			}
		}
	}
}
