/*
 * Attribute carrying one text value. The title and description subclasses add only a distinct
 * type, so the same kind of text can be told apart by which attribute holds it.
 */
using System;

namespace CALRIBEX.LANVARO.Workflow.Attribute
{
	public class PackageAttribute : global::System.Attribute
	{
		public PackageAttribute(string text)
		{
			this.Value = text;
		}

		public string Value { get; set; }
	}

	public class PackageTitleAttribute : PackageAttribute
	{
		public PackageTitleAttribute(string text) : base(text)
		{ }
	}

	public class PackageDescriptionAttribute : PackageAttribute
	{
		public PackageDescriptionAttribute(string text) : base(text)
		{ }
	}
}
