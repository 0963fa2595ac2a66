using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PersistedCollectionAttribute : PersistedStateAttribute
	{
		///<summary>
		/// Specifies the maximum collection length
		///</summary>
		public int MaxLength { get; set; }
		///<summary>
		/// Specifies the minimum collection length
		///</summary>
		public int MinLength { get; set; }

		/// <summary>
		/// Non-collection relations are left unchanged, with no error.
		/// </summary>
		public override void Apply(Relation instance)
		{
			if (instance is RelatedCollectionBase)
			{
				(instance as RelatedCollectionBase).MaxLength = this.MaxLength;
				(instance as RelatedCollectionBase).MinLength = this.MinLength;
			} 
		}
	}
}
