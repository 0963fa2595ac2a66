/*
 * Exception for an environment name that could not be resolved; Message is built from
 * EnvironmentName on each read.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class EnvironmentNotFoundException: MappingException
    {
        /// <summary>
        /// Leaves EnvironmentName null, so Message reads "The environment '' was not found."
        /// </summary>
        public EnvironmentNotFoundException() { }

        public EnvironmentNotFoundException(string environmentName)
        {
            this.EnvironmentName = environmentName;
        }

        public string EnvironmentName { private set; get; }

        public override string Message
        {
            get
            {
                return string.Format("The environment '{0}' was not found.", this.EnvironmentName);
            }
        }
    }
}
