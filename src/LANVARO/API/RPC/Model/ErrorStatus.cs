/*
 * Error codes from the JSON-RPC 2.0 standard, cast to int for error responses.
 */
namespace CALRIBEX.LANVARO.API.RPC.Model
{
    public enum ErrorStatus
    {
        ParserError = -32700,
        InvalidRequest = -32600,
        MethodNotFound = -32601,
        InvalidParameters = -32602,
        InternalError = -32603
    }
}
