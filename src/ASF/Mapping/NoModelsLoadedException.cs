/*
 * Raised when probing finds no model assemblies. It carries a fixed message that asks for
 * assemblies marked with the model assembly attribute.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class NoModelsLoadedException : MappingException
    {
        public override string Message { get
            {
                return "No models where found while probing the application. Please add model assemblies decorated with the [ModelAssembly] attribute.";
            }
        }
    }
}
