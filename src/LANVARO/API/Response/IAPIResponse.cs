using System.Collections.Specialized;
using System.IO;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.API.Response
{
    /// <summary>
    /// What an API answers; the body is buffered in OutputStream until the call is complete.
    /// </summary>
    public interface IAPIResponse
    {
        IAPIContext Context { get; }

        APIStatus Status { get; set; }

        string ContentType { get; set; }

        NameValueCollection Headers { get; }

        Stream OutputStream { get; }

        /// <summary>
        /// Tells the client which part of a collection of the given size the answer holds.
        /// </summary>
        void SetPagingInformation(QuerySettings query, int size);
    }
}
