/*
 * Maps a property that holds a collection of primary values. Reading the collection stores an
 * empty List of the content type whenever the property holds null, so the add and remove methods
 * always get an object to call into. Add and Remove are found by reflection with ContentType as
 * their parameter type. An exception thrown inside them is rethrown unwrapped from
 * TargetInvocationException.
 */
using System;
using System.Reflection;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// Describes a collection whose values are primary (simple) values.
    /// </summary>
    public class PrimaryRelatedCollection : RelatedCollectionBase
    {
        #region Constructors
        internal PrimaryRelatedCollection(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation) { }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            // Set after the base call, so this value replaces any mapping type the base
            // configuration assigned.
            this.MappingType = MappingType.PrimaryRelatedCollection;
        }

        #endregion Constructors

        #region Value Manipulation

        public override object GetValue(object instance, bool createDefault)
        {
            object list = base.GetValue(instance, createDefault);
            if (list == null)
            {
                // Runs even when createDefault is false, so GetValues on this mapping returns an
                // empty list where the base GetValue would return null.
                list = System.Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(new System.Type[] { this.ContentType }));
                this.SetValue(instance, list);
            }
            return list;
        }

        protected internal override void DoAddValue(object instance, object value)
        {
            if (value == null)
                return;

            if (this.PropertyInfo == null)
                throw new ArgumentException("Property was not found.");

            object o = this.GetValue(instance, true);
            // The Add overload is chosen by ContentType: for a List<int> with ContentType int,
            // this finds Add(int).
            System.Reflection.MethodInfo mi = o.GetType().GetMethod("Add", new System.Type[] { this.ContentType });
            try
            {
                mi.Invoke(o, new object[] { value });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                if (e.InnerException != null)
                    throw e.InnerException;

                throw e;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemoveValue(object instance, object value)
        {
            if (value == null)
                return;

            if (this.PropertyInfo == null)
                throw new ArgumentException("Property was not found.");

            object o = this.GetValue(instance, true);
            // Remove is looked up the same way as Add, so a List<string> with ContentType string
            // resolves to Remove(string).
            System.Reflection.MethodInfo mi = o.GetType().GetMethod("Remove", new System.Type[] { this.ContentType });
            try
            {
                mi.Invoke(o, new object[] { value });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                if (e.InnerException != null)
                    throw e.InnerException;

                throw e;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Value Manipulation
    }
}
