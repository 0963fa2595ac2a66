using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.API.Rest;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;

namespace Example
{
    /// <summary>
    /// Projects over REST: the request path is a content pointer, such as "/Example.Project" for
    /// all projects, "/{id}" for one and "/{id}/SubProjects" for its sub projects.
    /// </summary>
    public class ProjectApi : EntityRestApi<Project, Project>
    {
        protected override Project Load(IAPIContext context, ContentPointer pointer, Project instance)
        {
            return instance;
        }

        /// <summary>
        /// Stores a new project from the values in the body, at the class pointer.
        /// </summary>
        protected override void Create(IAPIContext context, ContentPointer pointer, Project instance)
        {
            var id = SecuredEntityStore.Save(pointer, (ExpandoObject)context.Request.ReadDynamic());
            context.Response.Status = new APIStatus(StatusCode.CREATED);
            context.Response.WriteObject(EntityStore.Load(id));
        }

        protected override void Update(IAPIContext context, ContentPointer pointer, Project instance)
        {
            SecuredEntityStore.Save(pointer, (ExpandoObject)context.Request.ReadDynamic());
            context.Response.WriteObject(instance);
        }

        /// <summary>
        /// Replaces the name, description and tags with those in the body.
        /// </summary>
        protected override void Replace(IAPIContext context, ContentPointer pointer, Project instance)
        {
            instance.Description = null;
            instance.Tags = new List<string>();
            Update(context, pointer, instance);
        }

        protected override void Delete(IAPIContext context, ContentPointer pointer, Project instance)
        {
            SecuredEntityStore.Delete(pointer);
        }
    }
}
