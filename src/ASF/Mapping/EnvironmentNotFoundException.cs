/*
 * An exception raised when a named environment cannot be found. Its message is built from the
 * environment name.
 */
namespace CALRIBEX.ASF.Mapping
{
    public class EnvironmentNotFoundException : MappingException
    {
        /// <summary>
        /// With this constructor EnvironmentName stays null, so the message shows empty quotes.
        /// </summary>
        public EnvironmentNotFoundException() : base() { }

        public EnvironmentNotFoundException(string environmentName)
        {
            this.EnvironmentName = environmentName;
        }

        public string EnvironmentName { get; private set; }

        public override string Message
        {
            get
            {
                return string.Format("The environment '{0}' was not found.", this.EnvironmentName);
            }
        }
    }
}
