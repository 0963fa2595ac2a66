/*
 * Holds the parameters of an entity query: where, order, select and grouping text, a quick search
 * string, paging through Skip and Take, an optional list of IDs to restrict to and the output
 * field names.
 */
using System;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Model
{
    public class QuerySettings 
    {
        private QuerySettings(IValueContainer container)
        {
        }

        public QuerySettings()
		{
        }

        public List<Guid> SubSelection { get; set; }
        public List<string> Output { get; set; }

        public string Where { get; set; }
        public string OrderBy { get; set; }
        public string Select { get; set; }
        public string Grouping { get; set; }
        public string QuickSearchString { get; set; }

        public int Skip { get; set; }
        public int Take { get; set; }


        /// <summary>
        /// Only quick search, select, where or order-by text counts; grouping, paging and the lists
        /// do not.
        /// </summary>
        public bool HasQuery
        {
            get
            {
                return !string.IsNullOrEmpty(QuickSearchString)
                        || !string.IsNullOrEmpty(Select)
                        || !string.IsNullOrEmpty(Where)
                        || !string.IsNullOrEmpty(OrderBy);
            }
        }

        /// <summary>
        /// Shared instance with null lists and zero Skip and Take; its setters are public, so any
        /// change is seen by every user of Default.
        /// </summary>
        public static readonly QuerySettings Default = new QuerySettings(ValueContainer.Empty);
    }
}
