/*
 * Finds the root entity and the content pointer for a request, so entity APIs can locate what the
 * request path refers to.
 */
using System;
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.API.Rest
{
    public static class EntityApiHelper
    {
        /// <summary>
        /// A null pointer, or one without an identifier, gives null. A stored pointer loads by
        /// identifier; otherwise a new, unsaved instance of the mapping's content type is created.
        /// </summary>
        public static IEntity GetRootEntity(ContentPointer pointer)
        {
            if(pointer != null && pointer.HasIdentifier)
            {
                if(pointer.IsStored)
                {
                    return EntityStore.Load(pointer.Identifier);
                }
                else
                {
                    return (IEntity)Activator.CreateInstance(pointer.Mapping.ContentType);
                }
            }
            return null;
        }

        public static ContentPointer GetPointer(IAPIContext context)
        {
            return ContentPointer.Parse(context.Request.RequestPath);
        }
    }
}
