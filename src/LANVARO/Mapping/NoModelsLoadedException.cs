/*
 * Mapping exception whose Message is always the fixed text below, replacing any base message, and
 * which has only a parameterless constructor.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class NoModelsLoadedException : MappingException
    {
        public override string Message
        {
            get
            {
                return "No models where found while probing the application. Please add model assemblies decorated with the [ModelAssembly] attribute.";
            }
        }

        public NoModelsLoadedException() : base()
        {
        }
    }
}
