/*
 * Collects dashboard items, each a template type name with a context object, in the order they are
 * registered. RegisterQuery counts the entities of type T that match an optional query through
 * SecuredEntityStore. It adds an "entity-table" item only when that count is at least one.
 */
using CALRIBEX.ASF.Mapping;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
namespace CALRIBEX.ASF.Model.Summary
{
    /// <summary>
    /// Represents dashboard data
    /// </summary>
    public class DashboardData
    {
        List<DashboardItem> _items = new List<DashboardItem>();

        /// <summary>
        /// Callers get a read-only wrapper over the list, so the list grows only through the
        /// Register methods.
        /// </summary>
        public IEnumerable<DashboardItem> Items
        {
            get
            {
                return _items.AsReadOnly();
            }
        }

        public DashboardData()
        {
        }

        public void RegisterTemplate(string type, object context)
        {
            DashboardItem item = new DashboardItem();
            item.Type = type;
            item.Context = context;
            item.IsVisible = true;

            _items.Add(item);
        }

        public void RegisterQuery<T>(string title, string description) where T : IEntity
        {
            RegisterQuery<T>(title, description, null);
        }

        public void RegisterQuery<T>(string title, string description, string queryString) where T : IEntity
        {
            // Execute query
            var pointer = typeof(T).GetMapping().GetPointer();

            var querySettings = new QuerySettings();
            querySettings.Where = queryString;

            // With zero matches nothing is added. Otherwise the context holds the title, the
            // description, T's path and the query string, which is null when the two-argument
            // overload is used.
            if (SecuredEntityStore.Count(pointer, querySettings) > 0)
            {
                dynamic context = new ExpandoObject();
                context.Title = title;
                context.Description = description;

                context.Path = typeof(T).GetPath().ToString();
                context.QueryString = queryString;

                RegisterTemplate("entity-table", context);
            }
        }
    }
}
