using System;
using System.Collections.Specialized;
using System.IO;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.API.Request
{
    /// <summary>
    /// The HTTP methods an API answers; the values are flags, so several can be combined.
    /// </summary>
    [Flags]
    public enum APIMethod
    {
        None = 0,
        Get = 1,
        Post = 2,
        Put = 4,
        Patch = 8,
        Delete = 16
    }

    /// <summary>
    /// What a client asks of an API.
    /// </summary>
    public interface IAPIRequest
    {
        APIMethod Method { get; }

        /// <summary>
        /// The part of the URL after the path the API is registered under.
        /// </summary>
        string RequestPath { get; }

        string OriginalUrl { get; }

        NameValueCollection Headers { get; }

        /// <summary>
        /// The body, readable from the start and with a known length.
        /// </summary>
        Stream InputStream { get; }

        string RemoteIpAddress { get; }

        /// <summary>
        /// The query settings that the query string gives.
        /// </summary>
        QuerySettings GetQuery();
    }
}
