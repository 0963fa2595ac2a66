/*
 * Exceptions raised by the entity store: StoreException is the base, ObjectNotFoundException
 * reports a missing object, and UnsavedEntityException is the third kind. The parameterless
 * ObjectNotFoundException uses the localized ObjectNotFound text as its message, while the
 * parameterless UnsavedEntityException passes no message. Each constructor forwards its message
 * and inner exception unchanged to the base.
 */
using System;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Model
{

    public class StoreException : ASFException
    {
        public StoreException()
        {
        }

        public StoreException(string message)
            : base(message)
        {
        }

        public StoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ObjectNotFoundException : StoreException
    {
        public ObjectNotFoundException()
            : base(ApplicationTranslation.ObjectNotFound)
        {
        }
        public ObjectNotFoundException(string message)
            : base(message)
        {
        }

        public ObjectNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class UnsavedEntityException : StoreException
    {
        public UnsavedEntityException()
            : base()
        {
        }

        public UnsavedEntityException(string message)
            : base(message)
        {
        }

        public UnsavedEntityException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
