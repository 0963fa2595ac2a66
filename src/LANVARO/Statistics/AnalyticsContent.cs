/*
 * Each instance gets a fresh Guid at construction and an empty ExpandoObject as its dynamic
 * context. Callers can therefore add arbitrary named members to Context without declaring them;
 * Type is a free-form string tag.
 */
using System;
using System.Dynamic;


namespace CALRIBEX.LANVARO.Statistics
{
    public class AnalyticsContent
    {
        public AnalyticsContent()
        {
            ID = Guid.NewGuid();
            Context = new ExpandoObject();
        }

        public Guid ID
        {
            get;
            private set;
        }

        public string Type
        {
            get;
            set;
        }

        public dynamic Context
        {
            set;
            get;
        }
    }
}
