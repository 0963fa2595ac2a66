/*
 * Adds the Project entity type to the model mapping and binds ProjectApi, TagsApi and AccountApi
 * to their URL paths, which is the API mapping that ApiHost searches with each request's path.
 */
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Module;

namespace Example
{
    /// <summary>
    /// Registers the example's model and APIs with the application.
    /// </summary>
    public class ExampleModule : Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            mapping.Model.RegisterType<Project>();
            mapping.API.RegisterApiByPath<ProjectApi>("api/projects", true);
            mapping.API.RegisterApiByPath<TagsApi>("api/tags", true);
            mapping.API.RegisterApiByPath<AccountApi>("api/account", false);
        }
    }
}
