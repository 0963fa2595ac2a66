using System;

namespace CALRIBEX.ASF.Model.Attribute
{
	/// <summary>
	/// String keys for editor contexts, passed to PropertyContextAttribute. DEFAULT is null, and
	/// PropertyContextAttribute passes its value on unchanged, so a null context type selects the
	/// default.
	/// </summary>
	public class PropertyContext
	{
		///<summary>
		/// Specifies the use single line context.
		///</summary>
		public const String SINGLELINE = "SingleLine";
		///<summary>
		/// Specifies the use multiline context.
		///</summary>
		public const String MULTILINE = "MultiLine";
		///<summary>
		/// Specifies the use suggestion context.
		///</summary>
		public const String SUGGESTION = "Suggest";
		///<summary>
		/// Specifies the use html context without using tools.
		///</summary>
		public const String HTML_NO_TOOLS = "HtmlBasic";
		///<summary>
		/// Specifies the use html context with basic tools.
		///</summary>
		public const String HTML_BASIC_TOOLS = "Html";
		///<summary>
		/// Specifies the use Html Template context.
		///</summary>
		public const String HTML_TEMPLATE = "HtmlTemplate";
		///<summary>
		/// Specifies the use html context with advaned tools.
		///</summary>
		public const String HTML_ADVANCED_TOOLS = "HtmlAdvanced";
		///<summary>
		/// Specifies the use slider context.
		///</summary>
		public const String SLIDER = "Ranged";
		///<summary>
		/// Specifies the use stars rating context.
		///</summary>
		public const String RATING = "Rating";
		///<summary>
		/// Specifies the use it in default context.
		///</summary>
		public const String DEFAULT = null;
		///<summary>
		/// Specifies the use date and time context.
		///</summary>
		public const String DATETIME = "DateTime";
		///<summary>
		/// Specifies the use email context.
		///</summary>
		public const String EMAIL = "Email";
		///<summary>
		/// Specifies the use hyperlink context.
		///</summary>
		public const String HYPERLINK = "Hyperlink";
		///<summary>
		/// Specifies the use Facebook context.
		///</summary>
		public const String FACEBOOK = "Facebook";
		///<summary>
		/// Specifies the use of Twitter context.
		///</summary>
		public const String TWITTER = "Twitter";
		///<summary>
		/// Specifies the use of Linkedin context.
		///</summary>
		public const String LINKEDIN = "LinkedIn";
		///<summary>
		/// Specifies the use of skype context.
		///</summary>
		public const String SKYPE = "Skype";
		///<summary>
		/// Specifies the use of phone context.
		///</summary>
		public const String PHONE = "Phone";
		///<summary>
		/// Specifies the use of sms context.
		///</summary>
		public const String SMS = "SMS";
	}

    /// <summary>
    /// Context keys used for relations.
    /// </summary>
    public class PropertyContextRelations
    {
        public const String MINIVIEW_CONTENT = "MiniViewContent";
        public const String MINIVIEW_LIST_FLAG_CONTENT = "MiniViewListFlagsContent";
    }
    
    /// <summary>
    /// Context keys used at class level.
    /// </summary>
    public class PropertyContextClass
	{
        public const String IMAGE = "Image";
        public const String TABLE = "Table";
		public const String ORGCHART = "OrgChart";
		public const String TREE = "Tree";
		public const String CHECKLIST = "CheckList";
        public const String GOOGLEMAP = "GoogleMap";
        public const String ROUTE = "Route";
		public const String FAMILYDIAGRAM = "FamilyDiagram";
		public const String CALENDAR = "Calendar";
		public const String ACCOUNTING = "Accounting";
		
	}
}
