/*
 * Holds sets of constant context type names for properties, relations and classes, plus an
 * attribute that stamps one context type and its variables onto a mapping. The attribute keeps the
 * type and variables as given, and each of its three Apply overloads passes both to a class, value
 * item or parameter mapping. Nothing here checks that the type is one of the listed constants, so
 * any string is accepted.
 */
#region Using Directives

using CALRIBEX.LANVARO.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public class PropertyContext
    {
        public const string SINGLELINE = "SingleLine";
        public const string MULTILINE = "MultiLine";
        public const string SUGGESTION = "Suggest";

        /// <summary>
        /// The stored string values, not the constant names, are what reach the mapping, and the
        /// two do not always line up: HTML_NO_TOOLS is "HtmlBasic" while HTML_BASIC_TOOLS is
        /// "Html".
        /// </summary>
        public const string HTML_NO_TOOLS = "HtmlBasic";
        public const string HTML_BASIC_TOOLS = "Html";
        public const string HTML_TEMPLATE = "HtmlTemplate";
        public const string HTML_ADVANCED_TOOLS = "HtmlAdvanced";

        /// <summary>
        /// SLIDER is stored as "Ranged".
        /// </summary>
        public const string SLIDER = "Ranged";

        public const string RATING = "Rating";

        /// <summary>
        /// Choosing DEFAULT passes null, leaving the mapping's ContextType null.
        /// </summary>
        public const string DEFAULT = null;

        public const string DATETIME = "DateTime";
        public const string EMAIL = "Email";
        public const string HYPERLINK = "Hyperlink";

        public const string FACEBOOK = "Facebook";
        public const string TWITTER = "Twitter";
        public const string LINKEDIN = "LinkedIn";
        public const string SKYPE = "Skype";
        public const string PHONE = "Phone";
        public const string SMS = "SMS";
    }

    public class PropertyContextRelations
    {
        public const string MINIVIEW_CONTENT = "MiniViewContent";
        public const string MINIVIEW_LIST_FLAG_CONTENT = "MiniViewListFlagsContent";
    }

    public class PropertyContextClass
    {
        public const string IMAGE = "Image";
        public const string TABLE = "Table";

        public const string ORGCHART = "OrgChart";
        public const string TREE = "Tree";
        public const string CHECKLIST = "CheckList";
        public const string GOOGLEMAP = "GoogleMap";
        public const string ROUTE = "Route";
        public const string FAMILYDIAGRAM = "FamilyDiagram";
        public const string CALENDAR = "Calendar";

        public const string ACCOUNTING = "Accounting";
    }

    /// <summary>
    /// The allowed targets, class, parameter and property, line up with the three Apply overloads
    /// below.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class PropertyContextAttribute : ChainedMappingAttribute
    {
        public string Type { get; private set; }

        public List<object> Variables { get; private set; }

        public PropertyContextAttribute(string type, params object[] variables)
        {
            Type = type;
            // Variables is never null: calling with no variables gives an empty params array, and
            // new PropertyContextAttribute("Ranged", null) passes a null array, which becomes an
            // empty list here.
            if (variables != null)
                Variables = variables.ToList();
            else
                Variables = new List<object>();
        }

        public override void Apply(Class instance)
        {
            instance.ContextType = Type;
            instance.ContextTypeVariables = Variables;
        }

        public override void Apply(ValueItem instance)
        {
            instance.ContextType = Type;
            instance.ContextTypeVariables = Variables;
        }

        public override void Apply(ParameterMapping instance)
        {
            instance.ContextType = Type;
            instance.ContextTypeVariables = Variables;
        }
    }
}
