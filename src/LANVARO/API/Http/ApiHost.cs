/*
 * Bridges ASP.NET Core to the framework's API layer. HandleRequest buffers the body, opens a fresh
 * application scope, resolves the API from the path and query string, and has ApiManager run it.
 * Status, headers and body collect in an HttpApiContext and are copied onto the HTTP response only
 * after the run, with the status translated through HttpStatus. Application.Current must already
 * be started, because the handler reads its mapping.
 */
#region Using Directives

using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CALRIBEX.LANVARO.API.Request;
using CALRIBEX.LANVARO.Security;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

#endregion Using Directives

namespace CALRIBEX.LANVARO.API.Http
{
    /// <summary>
    /// Serves the registered APIs over ASP.NET Core: each request is routed by the API mapping
    /// and run by the ApiManager with the token of its Authorization header ("{issuer} {token}"),
    /// and the outcome's status code becomes the HTTP status.
    /// </summary>
    public static class ApiHost
    {
        /// <summary>
        /// Every status a call can end with needs an entry here, because HandleRequest uses the
        /// indexer, which throws for a missing key. Several codes share one number, such as the
        /// three availability codes that all give 503.
        /// </summary>
        private static readonly Dictionary<StatusCode, int> HttpStatus = new Dictionary<StatusCode, int>
        {
            { StatusCode.OK, 200 },
            { StatusCode.SWITCHING_PROTOCOLS, 101 },
            { StatusCode.INVALID_STATE, 422 },
            { StatusCode.NOT_MODIFIED, 304 },
            { StatusCode.CREATED, 201 },
            { StatusCode.FOUND, 302 },
            { StatusCode.NO_CONTENT, 204 },
            { StatusCode.RESET_CONTENT, 205 },
            { StatusCode.PARTIAL_CONTENT, 206 },
            { StatusCode.INVALID_GATEWAY, 502 },
            { StatusCode.INVALID_REQUEST, 400 },
            { StatusCode.PATH_NOT_FOUND, 404 },
            { StatusCode.MODEL_ERROR, 422 },
            { StatusCode.SERVER_ERROR, 500 },
            { StatusCode.APPLICATION_NOT_CONFIGURED, 503 },
            { StatusCode.APPLICATION_UPDATING, 503 },
            { StatusCode.DATASTORE_OUTDATED, 503 },
            { StatusCode.CONFLICT, 409 },
            { StatusCode.NOT_AUTHENTICATED, 401 },
            { StatusCode.NOT_IMPLEMENTED, 501 },
            { StatusCode.NOT_AUTHORIZED, 403 },
            { StatusCode.METHOD_NOT_ALLOWED, 405 },
            { StatusCode.INVALID_RESPONSE_COMMUNICATION_FORMAT, 406 },
            { StatusCode.INVALID_REQUEST_COMMUNICATION_FORMAT, 415 },
            { StatusCode.INVALID_SERIALIZATION_FORMAT, 415 }
        };

        /// <summary>
        /// Answers every request of the pipeline with the API that its path is registered for.
        /// </summary>
        public static void UseApi(this IApplicationBuilder application)
        {
            // Run adds terminal middleware, so nothing registered after UseApi sees the request.
            application.Run(HandleRequest);
        }

        public static async Task HandleRequest(HttpContext http)
        {
            // Buffering gives the API a body that starts at position 0 and has a known length,
            // which the ASP.NET request stream need not offer.
            var body = new MemoryStream();
            await http.Request.Body.CopyToAsync(body);
            body.Position = 0;

            var application = Application.Current;
            // The scope is set before the API is resolved and run, so both use this request's
            // cache and remote address.
            application.BeginScope(http.Connection.RemoteIpAddress == null ? null : http.Connection.RemoteIpAddress.ToString());
            // The lookup key keeps the query string, e.g. "/api/projects/{id}?take=10". A null
            // item passes a null request path and a null API on to ApiManager.
            var item = application.Mapping.API.GetApi(http.Request.Path + http.Request.QueryString);
            var context = new HttpApiContext(http.Request, item == null ? null : item.RequestPath, body);
            string authorization = http.Request.Headers["Authorization"];
            new ApiManager().Run(context, item == null ? null : item.Api, string.IsNullOrEmpty(authorization) ? null : new AuthenticationToken(authorization));

            http.Response.StatusCode = HttpStatus[context.Status.GetStatusCode()];
            // Headers are copied after the status and before the body, because ASP.NET Core locks
            // both once the body starts.
            foreach (string name in context.ResponseHeaders)
            {
                http.Response.Headers[name] = context.ResponseHeaders[name];
            }
            // An empty buffer sends no body and leaves Content-Type unset.
            if (context.OutputStream.Length > 0)
            {
                http.Response.ContentType = context.ContentType;
                // Writing left the buffer's position at its end, so it is rewound before copying.
                context.OutputStream.Position = 0;
                await context.OutputStream.CopyToAsync(http.Response.Body);
            }
        }
    }
}
