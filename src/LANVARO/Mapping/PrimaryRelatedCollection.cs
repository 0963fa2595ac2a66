/*
 * Maps a property holding a collection of primary values, and reads, creates, adds to and removes
 * from that collection by reflection. When the property is null and creation is requested,
 * GetValue creates an empty List or HashSet of the content type and stores it. DoAddValue and
 * RemoveValue both rely on this to obtain a target collection. Errors raised inside the invoked
 * collection method are unwrapped, so callers see the collection's own exception.
 */
using System;

namespace CALRIBEX.LANVARO.Mapping
{
    public class PrimaryRelatedCollection : RelatedCollectionBase
    {
        internal PrimaryRelatedCollection(Class owner, System.Reflection.PropertyInfo propertyInformation) : base(owner, propertyInformation)
        {
        }

        protected override void Configure(System.Reflection.PropertyInfo t)
        {
            base.Configure(t);
            MappingType = MappingType.PrimaryRelatedCollection;
        }

        public override object GetValue(object instance, bool createDefault)
        {
            var value = base.GetValue(instance, createDefault);
            // Creation happens only when the value is missing and createDefault is set. A property
            // type that is neither a list nor a set stays null. Storing the new collection through
            // SetValue means later calls see the same instance.
            if (value == null && createDefault)
            {
                if (System.Reflection.ReflectionHelper.IsList(Type))
                {
                    value = Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(ContentType));
                    SetValue(instance, value);
                }
                else if (System.Reflection.ReflectionHelper.IsSet(Type))
                {
                    value = Activator.CreateInstance(typeof(System.Collections.Generic.HashSet<>).MakeGenericType(ContentType));
                    SetValue(instance, value);
                }
            }
            return value;
        }

        protected internal override void DoAddValue(object instance, object value)
        {
            if (value == null) return;
            if (PropertyInfo == null) throw new ArgumentException("Property was not found.");
            object list = GetValue(instance, true);
            // Add is looked up with ContentType as its parameter type, which matches the element
            // type of a List or HashSet created in GetValue.
            var method = list.GetType().GetMethod("Add", new Type[] { ContentType });
            try
            {
                method.Invoke(list, new object[] { value });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                if (e.InnerException != null)
                {
                    throw e.InnerException;
                }
                else
                {
                    throw e;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public void RemoveValue(object instance, object value)
        {
            if (value == null) return;
            if (PropertyInfo == null) throw new ArgumentException("Property was not found.");
            // Passing true means that removing from a property that is still null first gives it
            // an empty collection.
            object list = GetValue(instance, true);
            var method = list.GetType().GetMethod("Remove", new Type[] { ContentType });
            try
            {
                method.Invoke(list, new object[] { value });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                if (e.InnerException != null)
                {
                    throw e.InnerException;
                }
                else
                {
                    throw e;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
