/*
 * Exception for errors in a model assembly. Its Message ignores any base message and formats the
 * localized ModelException text with AssemblyName; the protected constructor leaves the name null,
 * which formats as empty text.
 */
using CALRIBEX.ASF.Resources;
using System;

namespace CALRIBEX.ASF.Model
{
    public class ModelErrorsException : ASFException
    {
        protected ModelErrorsException() { }

        public ModelErrorsException(string assemblyName)
        {
            AssemblyName =  assemblyName;
        }

        public ModelErrorsException(string assemblyName, Exception innerException) 
            : base(string.Empty, innerException)
        {
            AssemblyName = assemblyName;
        }

        public string AssemblyName { get; private set; }

        public override string Message
        {
            get
            {
                return string.Format(ApplicationTranslation.ModelException, AssemblyName);
            }
        }
    }
}
