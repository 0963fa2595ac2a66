/*
 * Maps a collection-typed property of a model class and reads and changes it through reflection,
 * so any generic collection type can be handled without knowing it at compile time. Configure
 * works out from the declared property type whether the collection can be written to and sorted.
 * GetValue with createDefault set creates an empty collection and stores it on the owner, so add,
 * insert, contains and clear also work on an unset property. AddValue and InsertValue change this
 * side and then update the inverse relation. Validate checks the item count against MinLength and
 * MaxLength.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Mapping
{
    public abstract class RelatedCollectionBase : Relation
    {
        /// <summary>
        /// Set only in Configure: true when the declared generic property type is an IList of
        /// ContentType, so items have positions.
        /// </summary>
        public virtual bool IsSortable { get; private set; }

        /// <summary>
        /// Zero or less means no limit; when both limits are zero or less, Validate does not count
        /// the items at all.
        /// </summary>
        public int MaxLength { get; set; }
        public int MinLength { get; set; }

        /// <summary>
        /// Issues are reported only for persistent relations. Counting stops at the first item past
        /// MaxLength: with MaxLength 3 and five items, count reaches 4, one "Too many items" issue
        /// is added and the loop ends. A null collection leaves count at 0, so any MinLength above
        /// 0 yields "Not enough items".
        /// </summary>
        public override IEnumerable<ValidationIssue> Validate(object instance)
        {
            List<ValidationIssue> messages = new List<ValidationIssue>();

            // Reads without creating a default, so an unset property is seen as null rather than
            // as an empty collection.
            IEnumerable collection = GetValues(instance);

            int count = 0;

            if (IsPersistent)
            {
                if ((MinLength > 0) || (MaxLength > 0))
                {
                    if (collection != null)
                    {
                        foreach (object o in collection)
                        {
                            count++;
                            
                            if (MaxLength > 0 && count > MaxLength)
                            {
                                messages.Add(new ValidationIssue(Name, String.Format("Too many items")));
                                break;
                            }
                        }
                    }
                }

                if (count < MinLength)
                {
                    messages.Add(new ValidationIssue(Name, String.Format("Not enough items")));
                }
            }

            return messages;
        }

        /// <summary>
        /// True only for a sortable list whose relation has no inverse or whose inverse is also a
        /// collection; a sortable list paired with a single-reference inverse reports false.
        /// </summary>
        public virtual bool IsReorderable
        {
            get
            {
                if (!IsSortable)
                {
                    return false;
                }

                return (!IsRelated || (RelatedProperty.MappingType == MappingType.RelatedCollection));
            }
        }

        protected RelatedCollectionBase() : base() { }

        protected RelatedCollectionBase(Class owner, PropertyInfo propertyInformation) : base(owner, propertyInformation) { }
        
        /// <summary>
        /// CanWrite as left by base.Configure is only ever narrowed here, never raised: a generic
        /// property type keeps it only when the type is an ICollection of ContentType. A
        /// non-generic property type keeps the base settings, and IsSortable stays false.
        /// </summary>
        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);


            if (t.PropertyType.IsGenericType)
            {
                if (CanWrite)
                {
                    CanWrite = t.PropertyType.Inherits(typeof(ICollection<>).MakeGenericType(ContentType));
                }

                IsSortable = t.PropertyType.Inherits(typeof(IList<>).MakeGenericType(ContentType));
            }
        }

        /// <summary>
        /// An unset property gets an empty collection created and stored first, so the call then
        /// returns false. Contains is looked up by the collection's own generic arguments, which
        /// resolves Contains(T) on a single-argument type such as List&lt;T&gt; or
        /// HashSet&lt;T&gt;.
        /// </summary>
        public virtual bool ContainsValue(object instance, object value)
        {
            object target = GetValue(instance, true);
            Type targetType = target.GetType();
            Type[] typeArguments = targetType.GetGenericArguments();
            return (bool)targetType.GetMethod("Contains", typeArguments).Invoke(target, new object[] { value });
        }

        /// <summary>
        /// Also creates a default collection when the property is unset, before clearing it; a
        /// collection type with no public Clear method is left as it is.
        /// </summary>
        public virtual void ClearValues(object instance)
        {
            object target = GetValue(instance, true);

            if (target != null)
            {
                Type targetType = target.GetType();
                Type[] typeArguments = targetType.GetGenericArguments();
                MethodInfo method = targetType.GetMethod("Clear");

                if (method != null)
                {
                    method.Invoke(target, null);
                }
            }
        }

        public override object GetValue(object o, bool createDefault)
        {
            // A static relation has no owner instance, so a null owner is passed on to the
            // reflection read; an instance relation with a null owner yields null.
            if (!IsStatic && (o == null))
            {
                return null;
            }

            PropertyInfo propertyInfo = PropertyInfo;

            object result = propertyInfo.GetValue(o);

            if ((result == null) && createDefault)
            {
                // The default is a List where the property type takes one, such as IList or
                // ICollection, else a HashSet where it takes one, such as ISet. The new collection
                // is stored back on the owner.
                if (propertyInfo.PropertyType.IsAssignableFrom(typeof (List<>).MakeGenericType(ContentType)))
                {
                    result = Activator.CreateInstance(typeof (List<>).MakeGenericType(ContentType));
                    propertyInfo.SetValue(o, result, null);
                }
                else if (propertyInfo.PropertyType.IsAssignableFrom(typeof (HashSet<>).MakeGenericType(ContentType)))
                {
                    result = Activator.CreateInstance(typeof (HashSet<>).MakeGenericType(ContentType));
                    propertyInfo.SetValue(o, result, null);
                }

                // A concrete declared type is created through its parameterless constructor and
                // replaces whatever the branches above stored. For a List<T> property both
                // branches therefore run, and the second instance is the one kept.
                if (!propertyInfo.PropertyType.IsInterface && !propertyInfo.PropertyType.IsAbstract)
                {
                    result = Activator.CreateInstance(propertyInfo.PropertyType);
                    propertyInfo.SetValue(o, result, null);
                }
            }

            return result;
        }

		/// <summary>
		/// Adds only to this side and leaves the inverse alone; AddValue is the entry point that
		/// keeps both sides in step. A null value is ignored, and an unset collection is created
		/// first.
		/// </summary>
		protected internal virtual void DoAddValue(object instance, object value)
        {
			if (value == null) return;
			
			if (PropertyInfo == null)
            {
                throw new ArgumentException("Property was not found.");
            }
            
            object collection = GetValue(instance, true);

            Type collectionType = collection.GetType();
            
            Type[] typeArguments = collectionType.GetGenericArguments();
            
            // Add is matched by the collection's generic arguments, so a single-argument type such
            // as List<T> resolves Add(T).
            MethodInfo method = collectionType.GetMethod("Add", typeArguments);
            
            try
            {
                method.Invoke(collection, new[] {value});
            }
            catch (TargetInvocationException e)
            {
                // Reflection wraps any exception thrown inside Add; the inner exception is
                // rethrown so callers see the collection's own error.
                if (e.InnerException != null)
                {
                    throw e.InnerException;
                }
                else
                {
                    throw e;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            
        }
        /// <summary>
        /// Looks up Insert(int, T), with T the collection's first generic argument. Unlike
        /// DoAddValue, a null value is passed on to Insert. Errors from inside Insert are unwrapped
        /// the same way as in DoAddValue.
        /// </summary>
        protected internal virtual void DoInsertValue(object instance, object value, int index)
        {
            try
            {
                object collection = GetValue(instance, true);

                Type collectionType = collection.GetType();

                var types = new List<Type>();
                types.Add(typeof(int));
                types.Add(collectionType.GetGenericArguments()[0]);


                MethodInfo method = collectionType.GetMethod("Insert", types.ToArray());
                try
                {
                    method.Invoke(collection, new object[] { index, value });
                }
                catch (TargetInvocationException e)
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
                catch (Exception e)
                {
                    throw e;
                }
            }
            catch(Exception e) {
                throw e;
            }
        }
        
		/// <summary>
		/// After adding on this side, the link is mirrored on the inverse: a collection inverse
		/// gets the owner added to the value's collection, and a single-reference inverse is set on
		/// the value to point at the owner. The Do methods are used on the inverse so the call does
		/// not come back here. A relation that is its own inverse is skipped, so the item is not
		/// added twice.
		/// </summary>
		public void AddValue(object instance, object value)
		{
			DoAddValue(instance, value);
			
			if (IsRelated && (!ReferenceEquals(RelatedProperty, this)))
			{
				if (RelatedProperty is RelatedCollectionBase)
				{
					(RelatedProperty as RelatedCollectionBase).DoAddValue(value, instance);
				}
				else
				{
					RelatedProperty.DoSetValue(value, instance);
				}
			}
		}

        /// <summary>
        /// The item is inserted at index on this side only; a collection inverse gets the owner
        /// appended through DoAddValue, not inserted at a position.
        /// </summary>
        public void InsertValue(object instance, object value, int  index)
        {
            DoInsertValue(instance, value, index);

            
            if (IsRelated && (!ReferenceEquals(RelatedProperty, this)))
            {
                if (RelatedProperty is RelatedCollectionBase)
                {
                    (RelatedProperty as RelatedCollectionBase).DoAddValue(value, instance);
                }
                else
                {
                    RelatedProperty.DoSetValue(value, instance);
                }
            }
        }

        /// <summary>
        /// Does not create a default, so an unset property gives null, as does a value that is not
        /// enumerable.
        /// </summary>
        public System.Collections.IEnumerable GetValues(object instance)
        {
            return GetValue(instance, false) as System.Collections.IEnumerable;
        }

        /// <summary>
        /// Finds the item's position through the runtime collection's public IndexOf, read by
        /// reflection; an unset property is not created here.
        /// </summary>
        public int GetIndex(object instance, object listItem)
        {
            System.Collections.IEnumerable collection = this.GetValues(instance);

            return (int)collection.GetType().GetMethod("IndexOf").Invoke(collection, new[] { listItem });
        }

        /// <summary>
        /// Reads the element through the collection's Item indexer by reflection; no default
        /// collection is created.
        /// </summary>
        public object GetValueForIndex(object instance, int index)
        {
            System.Collections.IEnumerable collection = GetValue(instance, false) as System.Collections.IEnumerable;

            return collection.GetType().GetProperty("Item").GetValue(collection, new object[] { index });
        }
    }
}
