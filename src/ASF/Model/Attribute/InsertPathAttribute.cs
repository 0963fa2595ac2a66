/*
 * Method or property attribute that flags a relation as having an insert path.
 */
using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
	public class InsertPathAttribute : ChainedMappingAttribute
	{
		public InsertPathAttribute()
		{

		}
		public InsertPathAttribute(String categoryName)
		{
			this.Name = categoryName;
		}
		public String Name { get; private set; }
		/// <summary>
		/// Sets only HasInsertPath, whichever constructor was used and whatever Name holds.
		/// </summary>
		public override void Apply(Relation instance)
		{
			instance.HasInsertPath = true;
		}

	}
}
