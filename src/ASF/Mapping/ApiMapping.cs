/*
 * Routes request URLs to API handler types and socket names to socket handler types. Each
 * RegisterApi variant turns its arguments into a regular expression stored in `_apis`, and GetApi
 * later tests the request URL against every stored expression. Sockets are kept in a dictionary
 * under a lower-cased name, so lookups ignore case. Registration must happen before lookups. Every
 * successful lookup creates a new handler instance with Activator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CALRIBEX.ASF.API;
using CALRIBEX.ASF.Module;

namespace CALRIBEX.ASF.Mapping
{
    public class ApiMapping
    {
        /// <summary>
        /// Kept in registration order, which decides ties between equally good matches in GetApi.
        /// </summary>
        private List<ApiConfigurationItem> _apis = new List<ApiConfigurationItem>();
        /// <summary>
        /// Keyed by lower-cased socket name.
        /// </summary>
        private Dictionary<string, WebSocketConfigurationItem> _sockets = new Dictionary<string, WebSocketConfigurationItem>();

        /// <summary>
        /// Every API registration ends up here. The listen path is used as a regex, not as a
        /// literal path.
        /// </summary>
        private void RegisterApiByRegex(Type type, string name, string listenPath)
        {
            var item = new ApiConfigurationItem();
            item.Name = name;
            item.ListenPath = listenPath;
            item.Type = type;

            _apis.Add(item);
        }

        public void RegisterApi(Type type, string name, string listenPath)
        {
            this.RegisterApiByRegex(type, name, listenPath);
        }

        public void RegisterApi<T>(string name, string listenPath)
            where T : IApi
        {
            this.RegisterApi(typeof(T), name, listenPath);
        }

        public void RegisterApiByDefaultPath(Type type)
        {
            // The pattern "(^$)" matches only an empty relative URL, so this handler serves the
            // application root.
            RegisterApiByRegex(type, string.Empty, "(^$)");
        }

        public void RegisterApiByDefaultPath<T>()
            where T : IApi
        {
            RegisterApiByDefaultPath(typeof(T));
        }

        /// <summary>
        /// For example, "admin/users/" gives the name "admin.users" and, with serveDerivedPaths,
        /// the regex "^(admin/users/)". That regex also matches "admin/users/list" and leaves
        /// "list" as the request path. Without serveDerivedPaths the trailing $ demands an exact
        /// match.
        /// </summary>
        public void RegisterApiByPath(Type type, string path, bool serveDerivedPaths)
        {
            string name = path.Replace('/', '.');
            
            //If the name ends in a '.', remove it
            if (name.EndsWith("."))
            {
                name = name.Substring(0, name.Length - 1);
            }

            string regex;
            if (serveDerivedPaths)
                regex = "^(" + path + ")";
            else
                regex = "^(" + path + ")$";

            this.RegisterApiByRegex(type, name, regex);
        }

        public void RegisterApiByPath<T>(string path, bool serveDerivedPaths)
            where T : IApi
        {
            this.RegisterApiByPath(typeof(T), path, serveDerivedPaths);
        }

        public void RegisterApiByExtension(Type type, string extension)
        {
            // For example, the extension "js" gives "\.js$". For "scripts/app.js" the request path
            // becomes "scripts/app".
            RegisterApiByRegex(type, string.Empty, "\\." + extension + "$");
        }

        public void RegisterApiByExtension<T>(string extension)
            where T : IApi
        {
            RegisterApiByExtension(typeof(T), extension);
        }

        private void RegisterSocket(string name, Type type, bool allowAnonymousAccess)
        {
            name = name.ToLower();
            // Dictionary.Add throws ArgumentException when a name is registered twice, including
            // names that differ only in case.
            this._sockets.Add(name,
                new WebSocketConfigurationItem(name, type, allowAnonymousAccess));
        }

        public void RegisterSocket<T>(string name)
		{
			// Sockets registered through this overload are not open to anonymous access.
			RegisterSocket<T>(name, false);
		}

        public void RegisterSocket<T>(string name, bool allowAnonymousAccess)
        {
            this.RegisterSocket(name, typeof(T), allowAnonymousAccess);
        }

        /// <summary>
        /// Returns null when the relative URL is null or no pattern matches.
        /// </summary>
        public ApiItemMapping GetApi(string uri)
        {
            string url = Application.Current.GetRelativeUrl(uri);
            if (url == null) return null;

            // The query string is cut off first, so patterns that end in $ still match URLs that
            // carry parameters.
            int queryStringLoc = url.IndexOf('?');
            if (queryStringLoc > -1)
            {
                url = url.Substring(0, queryStringLoc);
            }

            // The matched part is removed from the URL to give the request path. Results are
            // ordered by the length of what remains, so the most specific pattern wins. For
            // "admin/users/list", "^(admin/users/)" leaves 4 characters and "^(admin/)" leaves 10,
            // so the first one is chosen. OrderBy is stable, so equal lengths keep registration
            // order.
            var items = (from i in _apis
                        where Regex.IsMatch(url, i.ListenPath, RegexOptions.IgnoreCase)
                        select new
                        {
                            Type = i.Type,
                            RequestPath = Regex.Replace(url, i.ListenPath, string.Empty, RegexOptions.IgnoreCase)
                        }
                        ).OrderBy(i=>i.RequestPath.Length);

            var item = items.FirstOrDefault();

            if (item != null)
            {
                return new ApiItemMapping((IApi)Activator.CreateInstance(item.Type), item.RequestPath);
            }

            return null;
        }

        internal bool SocketIsAnonymous(string name)
        {
            name = name.ToLower();
            // Unknown names count as not anonymous.
            return _sockets.ContainsKey(name) && _sockets[name].AnonymousAccess;
        }

        public object GetSocketApi(string name)
        {
            name = name.ToLower();

            if (_sockets.ContainsKey(name))
                return Activator.CreateInstance(_sockets[name].Type);

            return null;
        }

        public IEnumerable<ApiConfigurationItem> Apis
        {
            get
            {
                // A read-only view over the live list, so callers cannot add entries.
                return _apis.AsReadOnly();
            }
        }

        public IEnumerable<WebSocketConfigurationItem> Sockets
        {
            get
            {
                return _sockets.Values;
            }
        }
    }
}
