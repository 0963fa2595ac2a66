/*
 * Keeps the registries that route request URLs to API types and socket names to socket types.
 * Registration methods reduce every HTTP route to one regex entry in an ordered list, while
 * sockets sit in a dictionary keyed by lower-cased name. GetApi turns an incoming URL into a path
 * relative to the application root, drops any query string, and takes the first registered regex
 * that matches. It then creates a fresh API instance for that match. Socket lookups likewise
 * lower-case the name and create a new instance on each call.
 */
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Module;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALRIBEX.LANVARO.Mapping
{
    public class ApiMapping
    {
        /// <summary>
        /// Order matters here: GetApi picks the earliest registration whose regex matches.
        /// </summary>
        private List<ApiConfigurationItem> _apis = new List<ApiConfigurationItem>();
        /// <summary>
        /// Keys are always lower-cased by RegisterSocket, so lookups must lower-case too.
        /// </summary>
        private Dictionary<string, WebSocketConfigurationItem> _sockets = new Dictionary<string, WebSocketConfigurationItem>();

        public void RegisterApiByRegex<T>(string name, string regex) where T : IApi
        {
            RegisterApiByRegex(typeof(T), name, regex);
        }

        public void RegisterApiByRegex(Type type, string name, string regex)
        {
            _apis.Add(new ApiConfigurationItem { Name = name, ListenPath = regex, Type = type });
        }

        /// <summary>
        /// The listen path is stored unchanged and used as a regular expression, exactly like
        /// RegisterApiByRegex.
        /// </summary>
        public void RegisterApi(Type type, string name, string listenPath)
        {
            RegisterApiByRegex(type, name, listenPath);
        }

        public void RegisterApi<T>(string name, string listenPath) where T : IApi
        {
            RegisterApi(typeof(T), name, listenPath);
        }

        public void RegisterApiByDefaultPath(Type type)
        {
            // The pattern matches only an empty relative path, so this handles requests for the
            // application root itself.
            RegisterApiByRegex(type, string.Empty, @"(^$)");
        }

        public void RegisterApiByDefaultPath<T>() where T : IApi
        {
            RegisterApiByDefaultPath(typeof(T));
        }

        public void RegisterApiByPath(Type type, string path, bool serveDerivedPaths)
        {
            // The name becomes the path with slashes turned into dots and one trailing dot
            // removed, e.g. "admin/users/" gives "admin.users".
            string name = path.Replace('/', '.');
            if (name.EndsWith("."))
            {
                name = name.Substring(0, name.Length - 1);
            }

            string regex;

            // The path is inserted without escaping, so regex metacharacters in it keep their
            // regex meaning. With derived paths, "^(api/users)" also matches "api/users/5", while
            // the anchored form matches only "api/users".
            if (serveDerivedPaths)
            {
                regex = @"^(" + path + ")";
            }
            else
            {
                regex = @"^(" + path + ")$";
            }

            RegisterApiByRegex(type, name, regex);
        }

        public void RegisterApiByPath<T>(string path, bool serveDerivedPaths) where T : IApi
        {
            RegisterApiByPath(typeof(T), path, serveDerivedPaths);
        }

        public void RegisterApiByExtension(Type type, string extension)
        {
            // The extension is matched after a literal dot at the end of the path.
            RegisterApiByRegex(type, string.Empty, @"\." + extension + "$");
        }

        public void RegisterApiByExtension<T>(string extension) where T : IApi
        {
            RegisterApiByExtension(typeof(T), extension);
        }

        private void RegisterSocket(string name, Type type, bool allowAnonymousAccess)
        {
            // A second registration whose name differs only in case makes Dictionary.Add throw.
            name = name.ToLower();
            _sockets.Add(name, new WebSocketConfigurationItem(name, type, allowAnonymousAccess));
        }

        public void RegisterSocket<T>(string name)
        {
            RegisterSocket<T>(name, false);
        }

        public void RegisterSocket<T>(string name, bool allowAnonymousAccess)
        {
            RegisterSocket(name, typeof(T), allowAnonymousAccess);
        }

        private string GetRelativeUrl(string url)
        {
            // Returns null when the URL lies outside the application root. The root prefix is
            // compared case-insensitively.
            string root = Application.Current.ResolveUrl();
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                // For absolute http or https URLs only the AbsolutePath is used, so host and query
                // are dropped here.
                Uri uri = new Uri(url);
                if (!uri.AbsolutePath.StartsWith(root, StringComparison.InvariantCultureIgnoreCase))
                {
                    return null;
                }
                return uri.AbsolutePath.Substring(root.Length);
            }

            if (!url.StartsWith(root, StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }
            return url.Substring(root.Length);
        }

        public ApiItemMapping GetApi(string uri)
        {
            string relativeUrl = GetRelativeUrl(uri);
            if (relativeUrl == null)
            {
                return null;
            }

            // A relative URL can still carry a query string, e.g. "api/users?id=3" is cut to
            // "api/users" before matching.
            int questionMarkIndex = relativeUrl.IndexOf('?');
            if (questionMarkIndex > -1)
            {
                relativeUrl = relativeUrl.Substring(0, questionMarkIndex);
            }

            // All matches of the winning regex are stripped from the path, and the rest becomes
            // the request path. Registering "api/users" with derived paths and requesting
            // "api/users/5" leaves "/5".
            ApiMatch<string, Type> api = _apis
                         .Where(i => Regex.IsMatch(relativeUrl, i.ListenPath, RegexOptions.IgnoreCase))
                         .OrderBy(i => _apis.IndexOf(i))
                         .Take(1)
                         .Select(i => new ApiMatch<string, Type>(Regex.Replace(relativeUrl, i.ListenPath, string.Empty, RegexOptions.IgnoreCase), i.Type))
                         .FirstOrDefault();
            if (api != null)
            {
                // Every successful lookup creates a new API instance, so handlers hold no state
                // between requests.
                return new ApiItemMapping((IApi)Activator.CreateInstance(api.Type), api.RequestPath);
            }

            return null;
        }

        internal bool SocketIsAnonymous(string name)
        {
            name = name.ToLower();
            // Unknown socket names are treated as requiring authentication.
            return _sockets.ContainsKey(name) ? _sockets[name].AnonymousAccess : false;
        }

        public object GetSocketApi(string name)
        {
            name = name.ToLower();
            if (_sockets.ContainsKey(name))
            {
                // A new socket handler instance is created on each call. Unknown names yield null.
                return Activator.CreateInstance(_sockets[name].Type);
            }
            return null;
        }

        /// <summary>
        /// Callers get a read-only wrapper over the live list, so later registrations show through
        /// it.
        /// </summary>
        public IEnumerable<ApiConfigurationItem> Apis { get { return _apis.AsReadOnly(); } }
        public IEnumerable<WebSocketConfigurationItem> Sockets { get { return _sockets.Values; } }
    }
}
