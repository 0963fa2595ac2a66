using System;
using CALRIBEX.ASF.Mapping;



namespace CALRIBEX.ASF.Model.Attribute
{
	///<summary>
	/// Flags the class as persistent.
	///</summary>
	[AttributeUsage(AttributeTargets.Class|
		AttributeTargets.Interface)]
	public class PersistedEntityAttribute : InstanceMappingAttribute
	{
		/// <summary>
		/// Joined subclass is the default inheritance style unless PersistMode is set.
		/// </summary>
		public PersistedEntityAttribute()
		{
			this.PersistMode = PersistMode.JoinedSubClass;
		}
		///<summary>
		/// Specifies if you want to create a custom query tat will be used when fetching the entity.
		///</summary>
		public String QueryString { get; set; }
		///<summary>
		/// Specifies the inheritance mapping style
		///</summary>
		public PersistMode PersistMode { get; set; }
		///<summary>
		/// Specifies the store name. I.e. the table or view name for the mapped entity.
		///</summary>
		public String Name { get; set; }


		/// <summary>
		/// QueryString and Name are always copied, so a null overwrites any earlier value on the
		/// mapping.
		/// </summary>
		public override void Apply(Class instance)
		{
			instance.StoreMode = this.PersistMode;
			instance.QueryString = this.QueryString;
			instance.StoreName = this.Name;
			instance.IsPersistent = true;

		}
	}
}
