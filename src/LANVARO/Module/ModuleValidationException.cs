/*
 * Module error that carries only the message it is given.
 */
namespace CALRIBEX.LANVARO.Module
{
    public class ModuleValidationException : ModuleException
    {
        public ModuleValidationException(string message) : base(message)
        {
        }
    }
}
