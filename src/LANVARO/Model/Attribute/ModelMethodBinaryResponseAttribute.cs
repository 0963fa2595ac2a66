/*
 * Marks a method or property with a file name, kept read-only in FileName; the class adds no
 * behaviour beyond carrying that value.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute 
{
    [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property)]
    public class ModelMethodBinaryResponseAttribute
        : MappingBaseAttribute
    {
        public ModelMethodBinaryResponseAttribute(
            String fileName)
        {
            this.FileName = fileName;
        }

        public String FileName
        {
            get;
            private set;
        }
    }
}
