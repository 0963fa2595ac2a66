/*
 * Plain data types for JSON-RPC 2.0 messaging. A request carries a method name, positional params
 * and an id. Success, error and combined response shapes share the jsonrpc and id fields through
 * RpcMessage. Two exception types carry a numeric status next to the message: RpcApiException uses
 * the five reserved protocol codes, while RpcException adds further application codes.
 */
namespace CALRIBEX.LANVARO.API.RPC.Model
{
    using System;
    using System.Collections.Generic;

    public class ErrorDetails
    {
        public Int32 Code { get; set; }

        public String Message { get; set; }

        public String Stacktrace { get; set; }
    }

    public class ErrorResponse : RpcMessage
    {
        public ErrorResponse()
        {
            // Error starts as an empty ErrorDetails, so a new ErrorResponse can have Code and
            // Message set straight away without a null check.
            this.Error = new ErrorDetails();
        }

        public ErrorDetails Error { get; set; }
    }


    public class RpcApiException : Exception
    {
        public RpcErrorStatus Status { get; private set; }

        public RpcApiException(RpcErrorStatus status, String message) : base(message)
        {
            this.Status = status;
        }
    }

    public class JsonRpc
    {
        /// <summary>
        /// Protocol version string of JSON-RPC 2.0, meant for the Jsonrpc property of requests and
        /// messages.
        /// </summary>
        public const String VERSION = "2.0";
    }

    public class RpcRequest
    {
        public String Jsonrpc { get; set; }

        public String Method { get; set; }

        public List<Object> Params { get; set; }

        public String ID { get; set; }
    }


    public abstract class RpcMessage
    {
        public String Jsonrpc { get; set; }

        public String ID { get; set; }
    }

    public enum RpcErrorStatus
    {
        /// <summary>
        /// These numbers are the JSON-RPC 2.0 reserved error codes, so casting a value to Int32
        /// gives a number suited to ErrorDetails.Code.
        /// </summary>
        ParserError                 = -32700,
        InvalidRequest              = -32600,
        MethodNotFound              = -32601,
        InvalidParameters           = -32602,
        InternalError               = -32603
    }


    public enum ExceptionStatus
    {
        /// <summary>
        /// The first five values equal those of RpcErrorStatus, so a numeric cast between the two
        /// enums keeps their meaning; the values from -32000 down are extra codes outside that
        /// reserved set.
        /// </summary>
        ParseError                  = -32700,
        InvalidRequest              = -32600,
        MethodNotFound              = -32601,
        InvalidParameters           = -32602,
        InternalError               = -32603,

        ObjectNotFound              = -32000,
        ObjectInUse                 = -32001,
        StoreOutdated               = -32002,

        NotAuthenticated            = -32900,
        NotAuthorized               = -32901,
        VerificationRequired        = -32902,

        NotConfigured               = -32903
    }


    public class RpcException : Exception
    {
        private ExceptionStatus _status;

        public ExceptionStatus Status 
        {
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Status has no setter, so the value given to either constructor is fixed for the life of
        /// the exception.
        /// </summary>
        public RpcException(String message, ExceptionStatus status) : base(message)
        {
            _status = status;
        }

        public RpcException(String message, Exception innerException, ExceptionStatus status) : base(message, innerException)
        {
            _status = status;
        }
    }


    public class SuccessResponse : RpcMessage
    {
        public Object Result { get; set; }
    }

    public class SuccessResponse<T> : RpcMessage
    {
        public T Result { get; set; }
    }

    /// <summary>
    /// Holds both Error and Result so that one type can be read for either outcome; a JSON-RPC 2.0
    /// response carries only one of them, which leaves the other null or default.
    /// </summary>
    public class RpcResponse<T> : RpcMessage
    {
        public ErrorDetails Error { get; set; }

        public T Result { get; set; }
    }
}
