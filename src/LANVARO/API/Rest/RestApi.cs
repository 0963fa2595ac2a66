/*
 * Two abstract bases that route a request to one virtual handler per HTTP verb, through a sealed
 * Execute that subclasses cannot replace. The non-generic form leaves reading and writing to each
 * handler. The generic form reads the body as TIn for Post, Put and Patch, passes it to an
 * overload and writes the TOut that comes back; GET results are written only when not null. Any
 * handler that is not overridden throws APIMethodNotAllowedException.
 */
using CALRIBEX.LANVARO.API.Request;

namespace CALRIBEX.LANVARO.API.Rest
{
    public abstract class RestApi : Api
    {
        /// <summary>
        /// Methods other than these five are ignored, so no handler runs and nothing is written.
        /// </summary>
        public sealed override void Execute(IAPIContext context)
        {
            switch (context.Request.Method)
            {
                case APIMethod.Get:
                    this.GetInternal(context);
                    break;
                case APIMethod.Post:
                    this.Post(context);
                    break;
                case APIMethod.Patch:
                    this.Patch(context);
                    break;
                case APIMethod.Put:
                    this.Put(context);
                    break;
                case APIMethod.Delete:
                    this.Delete(context);
                    break;
            }
        }

        /// <summary>
        /// A null or empty request path goes to GetDefault, and any other path goes to Get.
        /// </summary>
        private void GetInternal(IAPIContext context)
        {
            if (string.IsNullOrEmpty(context.Request.RequestPath))
            {
                this.GetDefault(context);
            }
            else
            {
                this.Get(context);
            }
        }

        protected virtual void GetDefault(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Get(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Post(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Put(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Patch(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Delete(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }
    }

    public abstract class RestApi<TIn, TOut> : Api
    {
        /// <summary>
        /// Dispatches the same way as the non-generic form; the private Post, Put and Patch
        /// wrappers read the body and write the response.
        /// </summary>
        public sealed override void Execute(IAPIContext context)
        {
            switch(context.Request.Method)
            {
                case APIMethod.Get:
                    this.GetInternal(context);
                    break;
                case APIMethod.Post:
                    this.Post(context);
                    break;
                case APIMethod.Patch:
                    this.Patch(context);
                    break;
                case APIMethod.Put:
                    this.Put(context);
                    break;
                case APIMethod.Delete:
                    this.Delete(context);
                    break;
            }
        }

        /// <summary>
        /// If GetDefault or Get returns null, the response is left unwritten.
        /// </summary>
        private void GetInternal(IAPIContext context)
        {
            if (string.IsNullOrEmpty(context.Request.RequestPath))
            {
                var result = this.GetDefault(context);
                if(result != null)
                {
                    APIWriter.WriteObject(context.Response, result);
                }
            }
            else
            {
                var result = this.Get(context);
                if(result != null)
                {
                    APIWriter.WriteObject(context.Response, result);
                }
            }
        }

        protected virtual TOut GetDefault(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual TOut Get(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        /// <summary>
        /// Reads the request body as TIn before calling the overload, then writes its output even
        /// when it is null, unlike the GET path.
        /// </summary>
        private void Post(IAPIContext context)
        {
            var input = APIWriter.Read<TIn>(context.Request);
            var output = this.Post(context, input);
            APIWriter.WriteObject(context.Response, output);
        }

        /// <summary>
        /// Receives the deserialized body, and its return value becomes the response.
        /// </summary>
        protected virtual TOut Post(IAPIContext context, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        private void Put(IAPIContext context)
        {
            var input = APIWriter.Read<TIn>(context.Request);
            var output = this.Put(context, input);
            APIWriter.WriteObject(context.Response, output);
        }

        protected virtual TOut Put(IAPIContext context, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        private void Patch(IAPIContext context)
        {
            var input = APIWriter.Read<TIn>(context.Request);
            var output = this.Patch(context, input);
            APIWriter.WriteObject(context.Response, output);
        }
        protected virtual TOut Patch(IAPIContext context, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        /// <summary>
        /// Unlike the other writing verbs, Delete gets no body read for it and has no response
        /// written here.
        /// </summary>
        protected virtual void Delete(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }
    }
}
