using CALRIBEX.LANVARO.API.Request;
using CALRIBEX.LANVARO.API.Response;

namespace CALRIBEX.LANVARO.API
{
    /// <summary>
    /// One call of an API: what was asked and what is answered.
    /// </summary>
    public interface IAPIContext
    {
        IAPIRequest Request { get; }

        IAPIResponse Response { get; }
    }
}
