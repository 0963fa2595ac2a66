using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.API;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Diese Klasse fasst alle Einstellungen zusammen, die bei der Erstellung eines LINQ-Queries angegeben werden können.
    /// </summary>
    public class QuerySettings
    {
        private QuerySettings(IValueContainer container)
        {
        }

        /// <summary>
        /// Erstellt einen QuerySettings-Container.
        /// </summary>
        public QuerySettings(){ }

        /// <summary>
        /// Einschränkung der zu untersuchenden Entities.
        /// </summary>
        /// <example>
        /// SubSelection = new List() { listItem.ID, item1, item2 };
        /// </example>
        public List<Guid> SubSelection { get; set; }

        /// <summary>
        /// Liste der Ausgabe-Eigenschaften.
        /// </summary>
        /// <example>
        /// Output = new List() { listItem.ID, item1, item2 };
        /// </example>
        public List<string> Output { get; set; }

        /// <summary>
        /// Where-Anweisung bei nicht LINQ-Anweisungen.
        /// </summary>
        /// <example>
        /// Filter = "item.Name == \"MyName\"";
        /// </example>
        public string Filter { get; set; }

        /// <summary>
        /// Where-Anweisung.
        /// </summary>
        /// <example>
        /// Where = "item.Name == \"MyName\"";
        /// </example>
        public string Where { get; set; }

        /// <summary>
        /// OrderBy-Anweisung.
        /// </summary>
        /// <example>
        /// OrderBy = "item.Name";
        /// </example>
        public string OrderBy { get; set; }

        /// <summary>
        /// Select-Anweisung.
        /// </summary>
        /// <example>
        /// Select = "new { item.Name };
        /// </example>
        public string Select { get; set; }

        /// <summary>
        /// Grouping-Anweisung.
        /// </summary>
        /// <example>
        /// Grouping = "item.Name";
        /// </example>
        public string Grouping { get; set; }

        /// <summary>
        /// QuickSearchString.
        /// </summary>
        /// <example>
        /// QuickSearchString = "MyName";
        /// </example>
        public string QuickSearchString { get; set; }

        /// <summary>
        /// Gibt an ob es ein Query gibt.
        /// </summary>
        public bool HasQuery
        {
            // Only QuickSearchString, Select, Where and OrderBy count. Filter, Grouping, Output,
            // SubSelection, Skip and Take alone give false.
            get { return (!string.IsNullOrEmpty(this.QuickSearchString) || !string.IsNullOrEmpty(this.Select) || !string.IsNullOrEmpty(this.Where) || !string.IsNullOrEmpty(this.OrderBy)); }
        }
        
        /// <summary>
        /// Skip-Number.
        /// </summary>
        public int Skip { get; set; }

        /// <summary>
        /// Take-Number.
        /// </summary>
        public int Take { get; set; }

        /// <summary>
        /// Default-QuerySettings.
        /// </summary>
        public static readonly QuerySettings Default = new QuerySettings(ValueContainer.Empty);
    }
}
