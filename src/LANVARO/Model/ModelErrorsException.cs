using CALRIBEX.LANVARO.Resources;
using System;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Eine Exception bei der Initialisierung der Objekte.
    /// </summary>
    public class ModelErrorsException : LANVAROException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        protected ModelErrorsException() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="assemblyName">Name der Assembly</param>
        public ModelErrorsException(string assemblyName)
        {
            this.AssemblyName = assemblyName;
        }

        /// <summary>
        /// Constructor mit Parent-Exception.
        /// </summary>
        /// <param name="assemblyName">Name der Assembly</param>
        /// <param name="innerException">Parent-Exception</param>
        public ModelErrorsException(string assemblyName, Exception innerException)
            : base(string.Empty, innerException)
        {
            this.AssemblyName = assemblyName;
        }

        /// <summary>
        /// Name der Assembly.
        /// </summary>
        public string AssemblyName
        {
            get;
            private set;
        }

        /// <summary>
        /// Exception-Message.
        /// </summary>
        public override string Message
        {
            get
            {
                // The resource string is expected to contain a {0} placeholder for the assembly
                // name.
                return string.Format(ApplicationTranslation.ModelException, this.AssemblyName);
            }
        }
    }
}
