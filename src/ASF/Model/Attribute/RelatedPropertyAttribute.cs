/*
 * Property attribute naming the inverse property of a relation.
 */
using System;
using CALRIBEX.ASF.Mapping;


namespace CALRIBEX.ASF.Model.Attribute
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RelatedPropertyAttribute : ChainedMappingAttribute
	{
		public RelatedPropertyAttribute(String inversePropertyName){
			InversePropertyName=inversePropertyName;
		}
		///<summary>
		/// Gets the name of the inverse property
		///</summary>
		public String InversePropertyName{get;private set;}

		/// <summary>
		/// Copies the name into RelatedPropertyName; InverseRelatedPropertyAttribute calls this
		/// base Apply before setting its own flag.
		/// </summary>
		public override void Apply(ValueItem instance)
		{
			instance.RelatedPropertyName = this.InversePropertyName;
		}

	}
}
