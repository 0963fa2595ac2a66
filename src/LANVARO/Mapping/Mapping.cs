/*
 * Base for mappings between a client structure and a server type. The internal constructor
 * reflects over a Type by calling Configure and then AfterConfigure, which subclasses override to
 * add their own state. Configure derives the content type, a fresh ID, the name and a resource
 * key. Label, description and example text are then looked up through ResourceTranslator.
 * CreateInstance builds objects of the mapped Type via Activator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Resources;
using CALRIBEX.LANVARO.Diagnostics;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Beschreibt die Verknüpfung einer Struktur im Client mit einer Struktur im Server.
    /// </summary>
    public abstract class Mapping : ITranslatable
    {
        #region Construction
        protected Mapping() { }

        public MappingType MappingType
        {
            get;
            protected set;
        }

        /// <summary>
        /// Configure runs before AfterConfigure, so an AfterConfigure override can rely on Type,
        /// ContentType, ID, Name and ResourceKey being set. Both calls run here, before the body of
        /// any derived constructor.
        /// </summary>
        internal Mapping(Type typeInformation)
        {
            this.Configure(typeInformation);
            this.AfterConfigure(typeInformation);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Erzeugt ein Objekt vom Typ der Mappingstruktur und liefert eine Instanz dieses Objektes zurück.
        /// </summary>
        /// <param name="throwError">
        /// Angabe, ob bei Auftreten von Fehlern eine Ausnahme ausgelöst wird.
        /// </param>
        public virtual object CreateInstance(bool throwError)
        {
            // Mappings made through the protected parameterless constructor have no Type, so
            // nothing can be created.
            if (this.Type == null)
            {
                this.TraceWarning("Default value cannot be determined. Type information is not available");
                return null;
            }
            
            object result = null;
            try
            {
                result = Activator.CreateInstance(this.Type);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // Activator wraps exceptions from the type's constructor in
                // TargetInvocationException; rethrowing the inner one lets callers see the
                // original error.
                if (throwError)
                {
                    throw e.InnerException;
                }
            }
            catch (Exception e)
            {
                if (throwError)
                {
                    throw e;
                }
            }
            // Null whenever creation failed and throwError was false, so callers must handle null
            // even when no exception surfaced.
            return result;
        }

        protected string GetCompatibleResourceKey(string rawKey)
        {
            // CLR names of generic types contain a backtick, so List`1 becomes the key List_1.
            return rawKey.Replace("`", "_");
        }

        protected virtual void Configure(Type t) {
            this.Type = t;

            this.ContentType = GetCorrectType(t);            
            // A new Guid on every Configure call, so two mappings of the same Type still get
            // different IDs.
            this.ID = Guid.NewGuid();
            this.Name = t.Name;

            this.ResourceKey = this.GetCompatibleResourceKey(this.Name);
            // Defaults to nullable; a derived Configure can clear it after calling the base.
            this.IsNullable = true;
        }
        protected virtual void AfterConfigure(Type t)
        {
        }

        /// <summary>
        /// Liefert die intern einem Mapping zugrunde liegende Struktur.
        /// </summary>
        public Type Type { get; protected set; }

        /// <summary>
        /// Liefert den Datentyp eines Attributs.
        /// </summary>
        public Type ContentType { get; protected set; }
        #endregion

        #region Standard Members
        /// <summary>
        /// Returns Name, which stays null until Configure has run.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region protected helper methods
        /// <summary>
        /// Reduces a type to the element type a mapping describes: byte[] becomes byte and
        /// Nullable&lt;T&gt; becomes T. Enums stay as they are, and an enumerable generic yields
        /// its first type argument unless that argument is primitive. Anything else is returned
        /// unchanged.
        /// </summary>
        internal static Type GetCorrectType(Type t)
        {
            if (t == typeof(Byte[]))
            {
                return typeof(Byte);
            }

            if (ReflectionHelper.IsPrimary(t))
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    return t.GetGenericArguments().First();
                }
                return t;
            }
            else
            {
                if (t.IsEnum)
                {
                    return t;
                }
                else if (t.IsGenericType)
                {

                    if (t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                    {
                        return t.GetGenericArguments().First();
                    }

                    Type tDefinition = t.GetGenericTypeDefinition();
                    Type enumerableDefinition = typeof(IEnumerable<>);
                    // Compares by name and namespace, since the interfaces of an open definition
                    // such as List<> are built over its own type parameter and are not equal to
                    // typeof(IEnumerable<>).
                    int enumerableInterfaces = tDefinition.GetInterfaces().
                        Where((item) => { 
                            return item.Name == enumerableDefinition.Name && 
                            item.Namespace == enumerableDefinition.Namespace; 
                        }).Count();

                    // IsAssignableFrom matches IEnumerable<T> itself, the count matches
                    // implementers. Example: List<Customer> gives Customer, and Dictionary<string,
                    // Customer> gives string as its first argument. List<int> has a primitive
                    // argument, so it falls through and stays List<int>.
                    if (tDefinition.IsAssignableFrom(enumerableDefinition) || enumerableInterfaces > 0)
                    {
                        Type argumentType = t.GetGenericArguments().First();
                        // Wenn es sich um eine IEnumerableT<T> Struktur handelt und wenn
                        // T kein Primitiver Datentyp ist, dann muss im Mapping das ContentType 
                        // dem Typ T entsprechen
                        if (!argumentType.IsPrimitive)
                        {
                            return argumentType;
                        }
                    }
                }
            }
            return t;
        }
        #endregion

        #region ITranslatable Members

        public Guid ID
        {
            get;
            protected internal set;
        }

        public string Name
        {
            get;
            protected set;
        }

        /// <summary>
        /// Liefert einen Wert, ob das zugehörige Attribut NULL sein darf.
        /// </summary>
        public bool IsNullable
        {
            get;
            protected set;
        }

        #region Resources
        public virtual string ResourceKey
        {
            get;
            protected set;
        }

        public virtual string Label
        {
            get { 
                // Label, Description and Example are looked up on each read by passing this
                // mapping to ResourceTranslator; nothing is cached here.
                return ResourceTranslator.GetTitle(this);
            }
        }

        public virtual string Description
        {
            get
            {
                return ResourceTranslator.GetDescription(this);
            }
        }

        public virtual string Example
        {
            get
            {
                return ResourceTranslator.GetExample(this);
            }
        }

        #endregion
        #endregion
    }
}
