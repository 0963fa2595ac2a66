/*
 * Declares a RestApi subclass that overrides Post with an empty body.
 */
using CALRIBEX.ASF.API;
using CALRIBEX.ASF.API.Module;
using CALRIBEX.ASF.API.Rest;
using CALRIBEX.ASF.API.Async;

namespace CALRIBEX.ASF.Module
{
    public class TestApi : RestApi
    {
        protected override void Post(IAPIContext context)
        {
        }
    }
}
