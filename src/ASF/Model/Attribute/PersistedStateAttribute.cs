/*
 * Property attribute that marks a value item as persistent and sets its store name.
 */
using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PersistedStateAttribute : ChainedMappingAttribute
	{
        public PersistedStateAttribute() {}
		///<summary>
		/// Specifies the valid store name.
		///</summary>
		public String Name { get; set; }

		/// <summary>
		/// StoreName is assigned even when Name is null, replacing any earlier value with null.
		/// </summary>
		public override void Apply(ValueItem instance)
		{
			instance.IsPersistent = true;
			instance.StoreName = this.Name;
		}
	}
}
