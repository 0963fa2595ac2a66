/*
 * Module error for a type that cannot be used as a module; Message is built on each read from the
 * stored type's full name.
 */
using System;

namespace CALRIBEX.LANVARO.Module
{
    public class NotAModuleException : ModuleException
    {
        Type _type;

        public NotAModuleException(Type type)
        {
            this._type = type;
        }

        public override string Message
        {
            get { return String.Format("Type '{0}' is not a module. Please check the ActivatedModuleAttribute in your model and make sure the type provided inherits CALRIBEX.ASF.Module.IModule.", this._type.FullName); }
        }
    }
}
