/*
 * Builds the list of items shown on a dashboard. RegisterTemplate appends a visible item with a
 * template type and a context object. RegisterQuery<T> counts entities of T that match an optional
 * where-string through the secured store. Only when at least one matches does it add an
 * entity-table item whose dynamic context holds the title, description, the type's path and the
 * query string. Items exposes the list read-only, in registration order.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Summary {
    public class DashboardItem {
        
        public String Type {
            get;
            set;
        }

        public Boolean IsVisible {
            get;
            set;
        }

        public Object Context {
            get;
            set;
        }
    }

    public class DashboardData {

        public IEnumerable<DashboardItem> Items {
            get {
                return _items.AsReadOnly();
            }
        }

        List<DashboardItem> _items = new List<DashboardItem>();

        public void RegisterTemplate(String type, Object context) {
            DashboardItem item = new DashboardItem();
            item.Type = type;
            item.Context = context;
            item.IsVisible = true;
            _items.Add(item);
        }

        public void RegisterQuery<T>(string title, string description) where T : IEntity {
            RegisterQuery<T>(title, description, null);
        }

        public void RegisterQuery<T>(string title, string description, string queryString) where T : IEntity {
            ContentPointer pointer = typeof(T).GetMapping().GetPointer();

            QuerySettings querySettings = new QuerySettings();
            querySettings.Where = queryString;
            // Zero matching entities adds nothing, so a query with no results never produces a
            // table.
            if(SecuredEntityStore.Count(pointer, querySettings) > 0) {
                dynamic context = new ExpandoObject();
                context.Title = title;
                context.Description = description;
                context.Path = ReflectionHelper.GetPath(typeof(T)).ToString();
                context.QueryString = queryString;
                RegisterTemplate("entity-table", context);
            }
        }
    }
}
