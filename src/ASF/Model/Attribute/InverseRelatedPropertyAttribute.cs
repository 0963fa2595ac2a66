using System;

using CALRIBEX.ASF.Mapping;


namespace  CALRIBEX.ASF.Model.Attribute
{
	///<summary>
	/// Attribute for marking a related collection as inverse 
	///</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class InverseRelatedPropertyAttribute : RelatedPropertyAttribute
	{
		public InverseRelatedPropertyAttribute(String inversePropertyName)
			: base(inversePropertyName) {}
		/// <summary>
		/// The base call sets the related property name first, then the item is flagged as inverse.
		/// </summary>
		public override void Apply(ValueItem instance)
		{
			base.Apply(instance);
			instance.IsInverse = true;
		}

	}
}
