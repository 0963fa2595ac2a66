/*
 * Runs one API call as a unit and turns the outcome into an APIStatus on the response. It checks
 * the token, sets the user context, validates the API and executes it. On success EntityStore is
 * flushed, and on any exception it is rolled back and the exception is mapped to a status code and
 * message. In both cases ProcessRequestCompleted adds CORS headers and, if the handler wrote no
 * body, serializes the status as JSON.
 */
#region Using
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;

using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Adapter;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Security;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.API.Serializer;

#endregion

namespace CALRIBEX.LANVARO.API
{
    public class ApiManager
    {
        public void Run(IAPIContext context, IApi api, AuthenticationToken authenticationToken)
        {
            try
            {
                // Flush comes after Execute, so a failing flush is still caught below, rolled back
                // and reported like any other error.
                this.ProcessRequest(context, api, authenticationToken);
                EntityStore.Flush();
                // A status set by the handler is kept. Otherwise DELETE gets NO_CONTENT and every
                // other method gets OK.
                context.Response.Status = context.Response.Status ?? GetDefaultStatus(context);
                this.ProcessRequestCompleted(context);
            }
            catch (APIMethodNotAllowedException methodNotAllowedEx)
            {
                // A disallowed method is rolled back and reported like the other errors, but it is
                // not traced.
                EntityStore.Rollback();
                context.Response.Status = GetStatusForException(methodNotAllowedEx);
                this.ProcessRequestCompleted(context);
            }
            catch (InvalidTokenException invalidTokenEx)
            {
                EntityStore.Rollback();
                this.TraceError(invalidTokenEx);
                context.Response.Status = GetStatusForException(invalidTokenEx);
                this.ProcessRequestCompleted(context);
            }
            catch (Exception ex)
            {
                EntityStore.Rollback();
                this.TraceError(ex);
                context.Response.Status = GetStatusForException(ex);
                this.ProcessRequestCompleted(context);
            }
        }

        private void ProcessRequestCompleted(IAPIContext context)
        {
            // CORS headers are added only when the request has an Origin header. When
            // AllowAllOrigins is set, the response uses "*" instead of echoing the origin.
            string origin = context.Request.Headers["Origin"];
            if (!string.IsNullOrEmpty(origin) && context.Response.Headers != null)
            {
                if (Application.Current.Configuration.API.AllowAllOrigins)
                {
                    context.Response.Headers["Access-Control-Allow-Origin"] = "*";
                }
                else if (!string.IsNullOrEmpty(origin) && Application.Current.Configuration.API.IsOriginAllowed(origin))
                {
                    context.Response.Headers["Access-Control-Allow-Origin"] = origin;
                }
                if (Application.Current.Configuration.API.AllowAllCORSHeaders)
                {
                    string headerValue = null;
                    // Every response header not starting with "Access-Control" is exposed. For
                    // example, keys Content-Type and X-Total give "Content-Type,X-Total".
                    foreach (string headerKey in context.Response.Headers.AllKeys)
                    {
                        if (!headerKey.StartsWith("Access-Control"))
                        {
                            if (string.IsNullOrEmpty(headerValue))
                            {
                                headerValue = headerKey;
                            }
                            else
                            {
                                headerValue += "," + headerKey;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(headerValue))
                    {
                        context.Response.Headers["Access-Control-Expose-Headers"] = headerValue;
                    }
                }
            }
            if (context.Response.Status != null)
            {
                StatusCode statusCode = context.Response.Status.GetStatusCode();
                // The status is written as the body only when the handler wrote nothing.
                // NO_CONTENT responses stay empty.
                if (context.Response.OutputStream.Length == 0 && statusCode != StatusCode.NO_CONTENT)
                {
                    JsonSerializer.Default.Write(context.Response.Status, context.Response.OutputStream);
                    context.Response.ContentType = "application/json";
                }
            }
        }

        private void ProcessRequest(IAPIContext context, IApi api, AuthenticationToken authenticationToken)
        {
            // Token access is checked only when a token is given. UserContext is then set even
            // when the token is null.
            if (authenticationToken != null && !Security.KeyIssuer.KeyIssuerStore.HasAccess(context, authenticationToken))
            {
                throw new NotAuthenticatedException();
            }
            UserContext.SetContext(authenticationToken);
            this.Validate(context, api);
            api.Execute(context);
        }

        private void Validate(IAPIContext context, IApi api)
        {
            if (context == null)
            {
                throw new Exception("Api context is empty. Invalid call to apimanager");
            }
            if (api == null)
            {
                throw new APIException(StatusCode.PATH_NOT_FOUND);
            }
            // Static content APIs can still run before the adapter is configured, so content can
            // be served while configuration is pending.
            if (!AdapterFactory.IsConfigured && !(api is IStaticContentApi))
            {
                throw new APIException(StatusCode.APPLICATION_NOT_CONFIGURED, "The application is not yet configured, please configure the application first");
            }
            
            // APIs not marked IAnonymousApi need a signed-in user who has access to this API type.
            if (!(api is IAnonymousApi))
            {
                
                this.TraceError(context.Request.OriginalUrl, new object[0]);
                Application.Current.User.EnsureSignedIn();
                Application.Current.User.EnsureCanAccessAPI(api.GetType());
            }
        }        

        private static APIStatus GetStatusForException(Exception ex)
        {
            return GetStatusForException(ex, "An error occured executing the request, please contact your system administrator!");
        }

        private static APIStatus GetStatusForException(Exception ex, string defaultMessage)
        {
            // Exceptions that match none of the checks below keep SERVER_ERROR and an empty
            // message.
            StatusCode statusCode = StatusCode.SERVER_ERROR;
            string message = string.Empty;

            // The checks are not chained with else, so when an exception matches more than one
            // type, the last matching check decides the code and message.
            if (ex is DataStoreOutdatedException)
            {
                statusCode = StatusCode.DATASTORE_OUTDATED;
                message = "The datastore is outdated, contact your system administrator!";
            }
            if (ex is SerializationException)
            {
                statusCode = StatusCode.INVALID_REQUEST;
                message = "The request could not be read, please check your request data";
            }
            if (ex is APIException)
            {
                statusCode = (ex as APIException).StatusCode;
                message = ex.Message;
            }
            if (ex is ModelException)
            {
                statusCode = StatusCode.MODEL_ERROR;
                message = ex.Message;
            }
            if (ex is NotAuthenticatedException)
            {
                statusCode = StatusCode.NOT_AUTHENTICATED;
                message = ex.Message;
            }
            if (ex is NotAuthorizedException)
            {
                statusCode = StatusCode.NOT_AUTHORIZED;
                message = ex.Message;
            }
            if (ex is QueryException)
            {
                statusCode = StatusCode.INVALID_REQUEST;
                message = ex.Message;
            }
            if (ex is PathNotFoundException)
            {
                statusCode = StatusCode.PATH_NOT_FOUND;
                message = ex.Message;
            }
            // In detail mode the raw exception message and stack trace replace the mapped message,
            // but the mapped status code is kept.
            if (Application.Current.Configuration.API.SendErrorDetailsInMessageBody)
            {
                return new APIStatus(statusCode, ex.Message, ex.StackTrace);
            }
            else
            {
                // The one-argument overload always passes a default message, so statusCode.Message
                // is used only when a caller passes an empty defaultMessage.
                if (string.IsNullOrEmpty(message))
                {
                    if (!string.IsNullOrEmpty(defaultMessage))
                    {
                        message = defaultMessage;
                    }
                    else
                    {
                        message = statusCode.Message;
                    }
                }
                return new APIStatus(statusCode, message);
            }
        }

        
        private static APIStatus GetDefaultStatus(IAPIContext context)
        {
            if (context.Request.Method == Request.APIMethod.Delete)
            {
                return new APIStatus(StatusCode.NO_CONTENT, "Item is deleted");
            }
            return new APIStatus(StatusCode.OK, "OK");
        }
    }
}
