/*
 * Base for REST endpoints over stored entities. Execute turns the request path into a content
 * pointer, fetches the target instance, hands off to a virtual handler chosen by the HTTP verb,
 * then adds paging headers and saves the root entity. A collection GET is served from a filtered,
 * counted query; a single target comes from a root entity's navigation path or from the secured
 * store. Every handler throws APIMethodNotAllowedException until a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using CALRIBEX.LANVARO.API.Request;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.API.Rest
{
    public abstract class EntityRestApi<TIn, TOut> : Api
    {
        /// <summary>
        /// Hook run on the collection query before counting, so any filter added here also lowers
        /// the reported total. The default returns the query unchanged.
        /// </summary>
        protected virtual IQueryable ApplyAdditionalFilters(IAPIContext context, ContentPointer pointer, IQueryable baseQuery)
        {
            return baseQuery;
        }

        public override void Execute(IAPIContext context)
        {
            if (!string.IsNullOrEmpty(context.Request.RequestPath))
            {
                ContentPointer pointer = this.GetPointer(context);
                // Null unless the pointer has an identifier. It is used to read the nested
                // instance and, for saving verbs, to store the change afterwards.
                IEntity root = EntityApiHelper.GetRootEntity(pointer);

                object instance = null;
                // -1 marks the total as unknown; only the collection GET branch replaces it with a
                // real count.
                int contentSize = -1;

                if (pointer.IsCollectionPointer && context.Request.Method == APIMethod.Get)
                {
                    // we have a query
                    var query = context.Request.GetQuery();
                    var queryable = SecuredEntityStore.GetFilterableQuery(pointer, query);
                    queryable = this.ApplyAdditionalFilters(context, pointer, queryable);

                    // The count is taken before ApplyPostQuery runs, so the total leaves out
                    // whatever that step changes in the returned set.
                    contentSize = queryable.Count();

                    queryable = SecuredEntityStore.ApplyPostQuery(pointer, queryable, query);
                    instance = queryable;

                    // Range end is Skip + Take - 1, e.g. Skip 20, Take 10, total 57 gives
                    // "entities 20-29/57".
                    context.Response.Headers.Add("content-range", string.Format("entities {0}-{1}/{2}", query.Skip, query.Take + query.Skip - 1, contentSize));
                }
                else if (root != null)
                {
                    // Reads the value at the navigation path inside the root; allowNull lets a
                    // missing value come back as null instead of failing here.
                    instance = pointer.Mapping.GetValue(root, pointer.NavigationPath, allowNull: true);
                }
                else
                {
                    // With no root, the instance is loaded through the secured store from the
                    // pointer alone.
                    instance = SecuredEntityStore.Load(pointer);
                }

                // Verbs other than these five fall through without any handler running, but the
                // paging and saving checks below still run.
                switch (context.Request.Method)
                {
                    case APIMethod.Get:
                        this.Get(context, pointer, instance);
                        break;

                    case APIMethod.Post:
                        this.Post(context, pointer, instance);
                        break;

                    case APIMethod.Patch:
                        this.Patch(context, pointer, instance);
                        break;

                    case APIMethod.Put:
                        this.Put(context, pointer, instance);
                        break;

                    case APIMethod.Delete:
                        this.Delete(context, pointer, instance);
                        break;
                }

                // add paging
                if(pointer.IsCollectionPointer && context.Request.Method == APIMethod.Get)
                {
                    // Sent on every collection GET, even when no Take is asked for and no paging
                    // information follows.
                    context.Response.Headers["Accept-Ranges"] = "entities";

                    var query = context.Request.GetQuery();
                    if (query.Take > 0)
                    {
                        // The total counted with the query above; a count of -1 or less is treated
                        // as unknown, and no paging information is sent.
                        if (contentSize > -1)
                        {
                            context.Response.SetPagingInformation(query, contentSize);
                        }
                    }
                }

                // save the root entity
                if (root != null && context.Request.Method.IsSavingMethod())
                {
                    // Saves the root rather than the nested instance, so changes a handler made at
                    // the navigation path are stored along with it. Delete never triggers this
                    // save.
                    EntityHelper.Save(root);
                }
            }
            else
            {
                // With no path there is no pointer, so LoadDefault supplies the response body; by
                // default it throws.
                var result = this.LoadDefault(context);
                APIWriter.WriteObject(context.Response, result);
            }
        }

        public ContentPointer GetPointer(IAPIContext context)
        {
            return EntityApiHelper.GetPointer(context);
        }

        private void Get(IAPIContext context, ContentPointer pointer, object instance)
        {
            if(pointer.IsCollectionPointer)
            {
                // Here the instance is the IQueryable built in Execute, so TIn must match the
                // element type the store returned or the cast fails.
                var result = this.Query(context, pointer, (IQueryable<TIn>)instance);
                APIWriter.WriteObject(context.Response, result);
            }
            else
            {
                var result = this.Load(context, pointer, (TIn)instance);
                APIWriter.WriteObject(context.Response, result);
            }
        }

        private void Post(IAPIContext context, ContentPointer pointer, object instance)
        {
            this.Create(context, pointer, (TIn)instance);
        }

        private void Patch(IAPIContext context, ContentPointer pointer, object instance)
        {
            this.Update(context, pointer, (TIn)instance);
        }

        private void Put(IAPIContext context, ContentPointer pointer, object instance)
        {
            this.Replace(context, pointer, (TIn)instance);
        }

        private void Delete(IAPIContext context, ContentPointer pointer, object instance)
        {
            this.Delete(context, pointer, (TIn)instance);
        }

        /// <summary>
        /// Turns each item into a TOut through Load and drops null results; a null query gives an
        /// empty list. Because Load throws by default, a subclass that serves collections must
        /// override it.
        /// </summary>
        protected virtual IEnumerable<TOut> Query(IAPIContext context, ContentPointer pointer, IEnumerable<TIn> query)
        {
            var results = new List<TOut>();
            if(query != null)
            {
                foreach(var item in query)
                {
                    var result = this.Load(context, pointer, item);
                    if(result != null)
                    {
                        results.Add(result);
                    }
                }
            }
            return results;
        }

        protected virtual TOut LoadDefault(IAPIContext context)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual TOut Load(IAPIContext context, ContentPointer pointer, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Create(IAPIContext context, ContentPointer pointer, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Update(IAPIContext context, ContentPointer pointer, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Replace(IAPIContext context, ContentPointer pointer, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }

        protected virtual void Delete(IAPIContext context, ContentPointer pointer, TIn instance)
        {
            throw new APIMethodNotAllowedException(context);
        }
    }
}
