/*
 * Routes each API request to a per-verb handler chosen from the request method. Subclasses
 * override only the verbs they support, and any handler left alone throws
 * APIMethodNotAllowedException. GET is split further: a null or empty request path goes to
 * GetDefault, and any other path goes to Get.
 */
using CALRIBEX.ASF.API.Request;

namespace CALRIBEX.ASF.API.Rest
{
    public abstract class RestApi : Api
    {
        /// <summary>
        /// Sealed, so subclasses cannot change the verb dispatch. A method not listed in the switch
        /// matches no case, so nothing runs and nothing is thrown.
        /// </summary>
        public sealed override void Execute(IAPIContext context)
        {
            switch(context.Request.Method)
            {
                case APIMethod.Get:
                    this.GetInternal(context);
                    break;
                case APIMethod.Post:
                    Post(context);
                    break;
                case APIMethod.Patch:
                    Patch(context);
                    break;
                case APIMethod.Put:
                    Put(context);
                    break;
                case APIMethod.Delete:
                    Delete(context);
                    break;
            }
        }

        private void GetInternal(IAPIContext context)
        {
            // For example, a null or empty path calls GetDefault, while a path of "42" calls Get.
            if (string.IsNullOrEmpty(context.Request.RequestPath))
                GetDefault(context);
            else
                Get(context);
        }

        protected virtual void GetDefault(IAPIContext context)
            => throw new APIMethodNotAllowedException(context);
            
        protected virtual void Get(IAPIContext context)
            => throw new APIMethodNotAllowedException(context);
   
        protected virtual void Post(IAPIContext context)
            => throw new APIMethodNotAllowedException(context);
      
        protected virtual void Put(IAPIContext context)
            => throw new APIMethodNotAllowedException(context);

        protected virtual void Patch(IAPIContext context)
            => throw new APIMethodNotAllowedException(context);

        protected virtual void Delete(IAPIContext context)
            => throw new APIMethodNotAllowedException(context);
    }
}
