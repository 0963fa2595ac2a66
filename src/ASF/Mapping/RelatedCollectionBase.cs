/*
 * Shared base for mappings of collection-valued properties: it reads, creates, fills and queries
 * the collection held by an instance through reflection, and checks the collection's length.
 * GetValue is the entry point for the other members; with createDefault true, it first stores a
 * new collection in a null property. AddValue and InsertValue change this side and then mirror the
 * change on the related property. Configure derives CanWrite and IsSortable from the generic
 * interfaces that the property type implements.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Resources;
using System.Collections;

namespace CALRIBEX.ASF.Mapping
{
    public abstract class RelatedCollectionBase : Relation
    {
        /// <summary>
        /// Set in Configure only for generic property types that implement IList of the content
        /// type; all other types keep false.
        /// </summary>
        public virtual bool IsSortable { get; private set; }

        public int MaxLength { get; set; }

        public int MinLength { get; set; }

        #region Validation 

        /// <summary>
        /// Checks bounds only on persistent mappings, and counts items only when a bound is set and
        /// the collection exists; counting stops one past MaxLength. Example: MaxLength 3 with five
        /// items stops at count 4 and reports one Too many items.
        /// </summary>
        public override IEnumerable<ValidationIssue> Validate(object instance)
        {
            List<ValidationIssue> issues = new List<ValidationIssue>();
            System.Collections.IEnumerable col = this.GetValues(instance);
            int count = 0;
            if (this.IsPersistent)
            {
                if ((this.MinLength > 0 || this.MaxLength > 0) && col != null)
                {
                    foreach (object obj in col)
                    {
                        count += 1;
                        if (this.MaxLength > 0 && count > this.MaxLength)
                        {
                            issues.Add(new ValidationIssue(this.Name, "Too many items"));
                            break;
                        }
                    }
                }
                // A null collection leaves count at 0, so any positive MinLength reports Not
                // enough items; MinLength 2 with one item does the same.
                if (count < this.MinLength)
                {
                    issues.Add(new ValidationIssue(this.Name, "Not enough items"));
                }
            }
            return issues;
        }

        #endregion Validation

        #region Properties

        public virtual bool IsReorderable
        {
            get
            {
                if (!this.IsSortable)
                    return false;

                // Reorderable when there is no related side, or when the related side is itself a
                // RelatedCollection; a single back-reference or any other mapping type gives
                // false.
                return (!this.IsRelated || this.RelatedProperty.MappingType == MappingType.RelatedCollection);
            }
        }

        #endregion Properties


        #region Constructors
        protected RelatedCollectionBase() { }

        protected RelatedCollectionBase(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation) { }


        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);

            // Just a verification for the collection
            if (t.PropertyType.IsGenericType)
            {
                // This only narrows CanWrite: a writable mapping stays writable only if the
                // property type implements ICollection of the content type.
                if (this.CanWrite)
                    this.CanWrite = ReflectionHelper.Inherits(t.PropertyType, typeof(ICollection<>).MakeGenericType(new Type[] { this.ContentType }));

                this.IsSortable = ReflectionHelper.Inherits(t.PropertyType, typeof(IList<>).MakeGenericType(new Type[] { this.ContentType }));
            }
        }

        #endregion Constructors


        #region Value Manipulation

        #region ClearValues

        public virtual bool ContainsValue(object instance, object value)
        {
            object listValue = this.GetValue(instance, true);
            System.Type t = listValue.GetType();
            System.Type[] types = t.GetGenericArguments();

            // Contains is looked up with the runtime collection's generic arguments, so a
            // List<string> gives Contains(string). Because a null property is first replaced by an
            // empty collection, the result in that case is false.
            System.Reflection.MethodInfo method = t.GetMethod("Contains", types);
            return (bool)method.Invoke(listValue, new object[] { value });

        }

        public virtual void ClearValues(object instance)
        {
            object listValue = this.GetValue(instance, true);
            if (listValue != null)
            {
                System.Type t = listValue.GetType();

                System.Reflection.MethodInfo method = t.GetMethod("Clear");
                if (method != null)
                    method.Invoke(listValue, null);
            }
        }


        #endregion ClearValues

        public override object GetValue(object o, bool createDefault)
        {
            // Not great, but if the property is not static and the object is null, return null. (No try/catch overhead for the case of false).
            if (!this.IsStatic && o == null)
                return null;


            // Past the check above, a null o reaches here only for a static property, which
            // reflection reads without an instance.
            PropertyInfo propInfo = this.PropertyInfo;
            Type type = propInfo.PropertyType;
            object val = propInfo.GetValue(o);
            if (val == null && createDefault)
            {
                // A List is created where the property type takes one, such as IList, else a
                // HashSet where it takes one, such as ISet.
                if (type.IsAssignableFrom(typeof(System.Collections.Generic.List<>).MakeGenericType(new System.Type[] { this.ContentType })))
                {
                    val = System.Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(new System.Type[] { this.ContentType }));
                    propInfo.SetValue(o, val, null);
                }
                else if (type.IsAssignableFrom(typeof(System.Collections.Generic.HashSet<>).MakeGenericType(new System.Type[] { this.ContentType })))
                {
                    val = System.Activator.CreateInstance(typeof(System.Collections.Generic.HashSet<>).MakeGenericType(new System.Type[] { this.ContentType }));
                    propInfo.SetValue(o, val, null);
                }
                // Runs after the List and HashSet branches, so for a concrete property type, a new
                // instance of that type is what gets stored and returned. An interface or abstract
                // type keeps the List or HashSet, and one matching neither stays null.
                if (!type.IsInterface && !type.IsAbstract)
                {
                    val = System.Activator.CreateInstance(type);
                    propInfo.SetValue(o, val, null);
                }
            }
            return val;
        }
        
        protected internal virtual void DoAddValue(object instance, object value)
        {
            if (value == null)
                return;

            if (this.PropertyInfo == null)
                throw new ArgumentException("Property was not found.");

                object o = this.GetValue(instance, true);
                Type listValueType = o.GetType();
                System.Type[] types = listValueType.GetGenericArguments();

                // Add is found through the runtime collection's generic arguments rather than
                // ContentType, so it matches the element type the stored collection was built
                // with.
                System.Reflection.MethodInfo mi = listValueType.GetMethod("Add", types);
                try
                {
                    mi.Invoke(o, new object[] { value });
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    // Invoke wraps an exception thrown inside Add in a TargetInvocationException;
                    // rethrowing the inner exception lets callers catch the collection's own
                    // exception type.
                    if (e.InnerException != null)
                        throw e.InnerException;

                    throw e;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
        }

        protected internal virtual void DoInsertValue(object instance, object value, int index)
        {
            try
            {
                object o = this.GetValue(instance, true);
                Type type = o.GetType();
                System.Type[] types = new System.Type[] {typeof(int), type.GetGenericArguments()[0]};


                System.Reflection.MethodInfo mi = type.GetMethod("Insert", types);

                try
                {
                    mi.Invoke(o, new object[] { index, value });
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
            catch (Exception ex)
            {
                throw ex;
            }
        }




        public void AddValue(object instance, object value)
        {
            this.DoAddValue(instance, value);
            // Keeps both sides of a relation in step, and is skipped when the mapping is its own
            // related property. Example: adding B to A's collection puts A into B's collection if
            // the related side is a collection; otherwise it sets B's single reference to A.
            if (this.IsRelated && this.RelatedProperty != this)
            {
                if (this.RelatedProperty is RelatedCollectionBase)
                    (this.RelatedProperty as RelatedCollectionBase).DoAddValue(value, instance);
                else
                    this.RelatedProperty.DoSetValue(value, instance);
            }
        }

        public void InsertValue(object instance, object value, int index)
        {
            this.DoInsertValue(instance, value, index);
            if (this.IsRelated && this.RelatedProperty != this)
            {
                // The related side is appended to rather than inserted into, because the index
                // refers only to this side's order.
                if (this.RelatedProperty is RelatedCollectionBase)
                    (this.RelatedProperty as RelatedCollectionBase).DoAddValue(value, instance);
                else
                    this.RelatedProperty.DoSetValue(value, instance);
            }
        }



        public System.Collections.IEnumerable GetValues(object instance)
        {
            // Uses createDefault false, so a null property returns null here instead of a new
            // collection; a value that is not IEnumerable also returns null.
            return this.GetValue(instance, false) as System.Collections.IEnumerable;
        }

        public int GetIndex(object instance, object listItem)
        {
            System.Collections.IEnumerable o = this.GetValues(instance);
            Type type = o.GetType();
            // IndexOf is found through the runtime collection's generic arguments, which resolves
            // to the typed overload, such as IndexOf(T) on a List<T>.
            return (int)type.GetMethod("IndexOf", type.GetGenericArguments()).Invoke(o, new object[] { listItem }); 
        }

        public object GetValueForIndex(object instance, int index)
        {
            System.Collections.IEnumerable o = this.GetValue(instance, false) as System.Collections.IEnumerable;
            return o.GetType().GetProperty("Item").GetValue(o, new object[] { index });
        }
        #endregion Value Manipulation
    }
}
