using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	///<summary>
	/// Attribute for configuring a persisted property
	///</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PersistedPropertyAttribute : PersistedStateAttribute
	{
		public PersistedPropertyAttribute() {}
		///<summary>
		/// Specifies if the stored column should have a unique index.
		///</summary>
		public bool Unique { get; set; }
		///<summary>
		/// Specifies the valid length.
		///</summary>
		public int Length { get; set; }
		///<summary>
		/// Specifies the store column length.
		///</summary>
		public int StoreLength { get; set; }
		///<summary>
		/// Specifies if the stored column should be readonly.
		///</summary>
		public bool ReadOnly { get; set; }


		/// <summary>
		/// Covers properties only; the base Apply for value items, which sets IsPersistent, is a
		/// separate overload.
		/// </summary>
		public override void Apply(Property instance)
		{
			instance.UniqueValues = this.Unique;
			// Name is copied even when null, so any earlier store name is replaced.
			instance.StoreName = this.Name;
			// Length is the valid length and StoreLength the column size; the two are set
			// independently, and 0 is copied as well.
			instance.MaxLength = this.Length;
			instance.StoreLength = this.StoreLength;
			instance.ReadOnlyInStore = this.ReadOnly;
		}
	}
}
