/*
 * Serves JSON-RPC calls over HTTP by reflecting on the concrete subclass. Execute sends POST to
 * Post and GET to Get, and throws for any other verb. Post reads one JSON object from the body and
 * checks its jsonrpc, id and method members. It then finds a public instance method of that name
 * declared in a subclass, converts the params array to that method's parameter types and invokes
 * it. The return value is written as a SuccessResponse, and an exception raised inside the try
 * block becomes an ErrorResponse carrying the request id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.API.RPC.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using CALRIBEX.LANVARO.API.Serializer;
using System.IO;
using CALRIBEX.LANVARO.Diagnostics;

namespace CALRIBEX.LANVARO.API
{
    public abstract class RpcApi : Api
    {
        /// <summary>
        /// Only methods declared on a subclass qualify. Members declared on RpcApi itself, such as
        /// Execute, and members inherited from Api or object have another declaring type and are
        /// rejected.
        /// </summary>
        private static bool IsRpcMethod(MethodInfo method)
        {
            var declaringType = method.DeclaringType;
            return declaringType != null
                && declaringType != typeof(RpcApi)
                && typeof(RpcApi).IsAssignableFrom(declaringType);
        }

        public override void Execute(IAPIContext context)
        {
            switch (context.Request.Method)
            {
                case Request.APIMethod.Post:
                    this.Post(context);
                    break;
                case Request.APIMethod.Get:
                    this.Get(context);
                    break;
                default:
                    throw new APIMethodNotAllowedException(context);
            }
        }

        /// <summary>
        /// A GET answers with an empty JSON list of requests.
        /// </summary>
        private void Get(IAPIContext context)
        {
            var requests = new List<RpcRequest>();

            APIWriter.WriteObject(context.Response, requests);
        }

        private void Post(IAPIContext context)
        {
            // A body that is an array, such as a batch, or malformed JSON throws here, before the
            // try block, so it reaches the caller rather than becoming a JSON-RPC error response.
            var request = JObject.Load(new JsonTextReader(new StreamReader(context.Request.InputStream)));

            var id = request["id"];
            var version = request["jsonrpc"];
            var method = request["method"];

            // A missing jsonrpc member raises an APIException outside the try block, so it is not
            // turned into an ErrorResponse.
            if (version == null)
            {
                throw new APIException(StatusCode.INVALID_REQUEST, "Jsonrpc version not specified.");
            }

            // requestId stays null until id has been checked, so error responses for a missing id
            // or method carry a null ID.
            string requestId = null;

            try
            {
                if (id == null)
                {
                    throw new RpcException("Jsonrpc ID is not specified.", ExceptionStatus.InvalidRequest);
                }

                if (method == null)
                {
                    throw new RpcException("No methodname was specified.", ExceptionStatus.InvalidRequest);
                }


                requestId = (string)id;

                if ((string)version != JsonRpc.VERSION)
                {
                    throw new RpcException("This server only supports jsonrpc 2.0", ExceptionStatus.InvalidRequest);
                }

                var methodname = (string)method;
                // An absent params member means no arguments. A params value that is not an array
                // fails this cast and is reported as InternalError by the general catch.
                var parameters = (JArray)request["params"] ?? new JArray();

                if (string.IsNullOrEmpty(methodname))
                {
                    throw new RpcException("The method was not provided", ExceptionStatus.InvalidRequest);
                }

                // The lookup ignores case, so "add" finds Add. A name with several public
                // overloads makes GetMethod throw AmbiguousMatchException, which also ends up as
                // InternalError.
                var callMethod = this.GetType().GetMethod(methodname, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                if (callMethod == null || !IsRpcMethod(callMethod))
                {
                    throw new RpcException("The method was not found", ExceptionStatus.MethodNotFound);
                }

                var methodParameters = callMethod.GetParameters();

                // The count must match exactly, with no optional parameters. For Add(int a, int
                // b), params [1] gives InvalidParameters.
                if (methodParameters.Length != parameters.Count)
                {
                    throw new RpcException("The supplied parameters do not match the method.", ExceptionStatus.InvalidParameters);
                }



                // This is the same converter set used to turn each JSON argument into its CLR
                // parameter type.
                var serializer = new Newtonsoft.Json.JsonSerializer();
                serializer.ContractResolver = new DefaultJsonContractResolver();
                serializer.Converters.Add(new JsonTypeConverter());
                serializer.Converters.Add(new IsoDateTimeConverter());
                serializer.Converters.Add(new ColorConverter());

                List<object> callParameters = new List<object>();

                // Arguments bind by position. A value that cannot convert to its parameter type
                // throws and is reported as InternalError.
                for (int i = 0; i < methodParameters.Length; i++)
                {
                    var parameter = methodParameters[i];
                    callParameters.Add(parameters[i].ToObject(parameter.ParameterType, serializer));
                }

                var result = new SuccessResponse();
                result.Jsonrpc = JsonRpc.VERSION;
                result.ID = requestId;
                // DoNotWrapExceptions lets an RpcException thrown inside the called method reach
                // the first catch with its own status, instead of arriving wrapped in a
                // TargetInvocationException.
                result.Result = callMethod.Invoke(this, BindingFlags.DoNotWrapExceptions, null, callParameters.ToArray(), null);


                APIWriter.WriteObject(context.Response, result);
            }
            catch (RpcException rpcex)
            {
                // Validation failures and RpcExceptions from called methods keep their own status
                // as the numeric error code.
                var error = new ErrorResponse();
                error.Jsonrpc = JsonRpc.VERSION;
                error.ID = requestId;
                error.Error.Code = (int)rpcex.Status;
                error.Error.Message = rpcex.Message;
                error.Error.Stacktrace = rpcex.StackTrace;

                APIWriter.WriteObject(context.Response, error);
            }
            catch (Exception ex)
            {
                // Every other failure is reported with code -32603.
                var error = new ErrorResponse();
                error.Jsonrpc = JsonRpc.VERSION;
                error.ID = requestId;
                error.Error.Code = (int)ErrorStatus.InternalError;
                error.Error.Message = ex.Message;
                error.Error.Stacktrace = ex.StackTrace;

                APIWriter.WriteObject(context.Response, error);
            }
        }
    }
}
