using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Module;

namespace Example
{
    /// <summary>
    /// Registers the example's model with the application.
    /// </summary>
    public class ExampleModule : Module
    {
        public override void Apply(ApplicationMappingConfiguration mapping)
        {
            mapping.Model.RegisterType<Project>();
        }
    }
}
