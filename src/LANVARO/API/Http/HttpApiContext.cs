/*
 * Adapts one ASP.NET Core request to the framework's context, request and response interfaces, all
 * served by this single object. The constructor captures the method, URL, client address and
 * headers, and takes the body that ApiHost already buffered. The response side only collects
 * status, content type, headers and body in memory until ApiHost copies them out.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using CALRIBEX.LANVARO.API.Request;
using CALRIBEX.LANVARO.API.Response;
using CALRIBEX.LANVARO.Model;
using Microsoft.AspNetCore.Http;

#endregion Using Directives

namespace CALRIBEX.LANVARO.API.Http
{
    /// <summary>
    /// One ASP.NET Core request as an API call: the body is read into memory and the answer is
    /// buffered until the call is complete.
    /// </summary>
    public class HttpApiContext : IAPIContext, IAPIRequest, IAPIResponse
    {
        private readonly HttpRequest _request;
        /// <summary>
        /// Filled once at construction. A header with several values becomes one comma-joined
        /// string, because StringValues.ToString joins them.
        /// </summary>
        private readonly NameValueCollection _requestHeaders = new NameValueCollection();

        /// <summary>
        /// requestPath is the part after the registered API path; ApiHost passes null when no API
        /// matched.
        /// </summary>
        public HttpApiContext(HttpRequest request, string requestPath, Stream body)
        {
            _request = request;
            RequestPath = requestPath;
            InputStream = body;
            Method = APIMethodHelper.Parse(request.Method);
            OriginalUrl = request.Path + request.QueryString;
            RemoteIpAddress = request.HttpContext.Connection.RemoteIpAddress == null ? null : request.HttpContext.Connection.RemoteIpAddress.ToString();
            foreach (var header in request.Headers)
            {
                _requestHeaders.Add(header.Key, header.Value.ToString());
            }
        }

        /// <summary>
        /// Request and Response both return this same object, so one instance carries the whole
        /// call.
        /// </summary>
        public IAPIRequest Request
        {
            get { return this; }
        }

        public IAPIResponse Response
        {
            get { return this; }
        }

        #region Request

        public APIMethod Method { get; private set; }

        public string RequestPath { get; private set; }

        public string OriginalUrl { get; private set; }

        public string RemoteIpAddress { get; private set; }

        public Stream InputStream { get; private set; }

        /// <summary>
        /// This is implemented explicitly because the response also has Headers. Request headers
        /// are reached only through IAPIRequest.
        /// </summary>
        NameValueCollection IAPIRequest.Headers
        {
            get { return _requestHeaders; }
        }

        /// <summary>
        /// Reads the query string: where, orderby, select, grouping, filter (a named sub
        /// selection), search (the quick search text), subselection (identifiers separated by
        /// commas), skip and take.
        /// </summary>
        public QuerySettings GetQuery()
        {
            var query = _request.Query;
            // Absent parameters stay null, and skip and take default to 0. A subselection of "a,b"
            // becomes two Guids, and a malformed Guid or number throws FormatException.
            return new QuerySettings
            {
                Where = Get(query, "where"),
                OrderBy = Get(query, "orderby"),
                Select = Get(query, "select"),
                Grouping = Get(query, "grouping"),
                Filter = Get(query, "filter"),
                QuickSearchString = Get(query, "search"),
                SubSelection = query.ContainsKey("subselection") ? Get(query, "subselection").Split(',').Select(Guid.Parse).ToList() : null,
                Skip = query.ContainsKey("skip") ? int.Parse(Get(query, "skip")) : 0,
                Take = query.ContainsKey("take") ? int.Parse(Get(query, "take")) : 0
            };
        }

        /// <summary>
        /// Returns null when the parameter is absent. A repeated parameter such as
        /// take=5&amp;take=6 comes back as "5,6", which int.Parse rejects.
        /// </summary>
        private static string Get(IQueryCollection query, string name)
        {
            return query.ContainsKey(name) ? query[name].ToString() : null;
        }

        #endregion

        #region Response

        IAPIContext IAPIResponse.Context
        {
            get { return this; }
        }

        public APIStatus Status { get; set; }

        public string ContentType { get; set; }

        NameValueCollection IAPIResponse.Headers
        {
            get { return ResponseHeaders; }
        }

        public NameValueCollection ResponseHeaders { get; } = new NameValueCollection();

        public Stream OutputStream { get; } = new MemoryStream();

        /// <summary>
        /// A page that leaves items of the collection out is partial content.
        /// </summary>
        public void SetPagingInformation(QuerySettings query, int size)
        {
            // Only ever sets partial content and otherwise leaves the status as it was. For 25
            // items, skip 20 with take 10 is partial because skip > 0. Skip 0 with take 30 is not,
            // because 30 < 25 is false.
            if (query.Skip > 0 || query.Skip + query.Take < size)
            {
                Status = new APIStatus(StatusCode.PARTIAL_CONTENT);
            }
        }

        #endregion
    }
}
