/*
 * Builds the mapping of one model method from its reflection data. The constructor records the
 * owning class, lets Configure read the return type, name and resource key, classify the method
 * and apply its attributes, and creates the parameter collections only afterwards, so code run
 * inside Configure, including attribute Apply calls and overrides, sees Properties and Relations
 * as null. Navigate resolves a name against those two collections.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using CALRIBEX.LANVARO.Model.Attribute;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// A model method of a class, with its parameters split into plain and related parameters.
    /// </summary>
    public class MethodMapping : NavigatableItem
    {
        public MethodMapping(Class owner, MethodInfo methodInfo)
        {
            // Set first because Configure builds the resource key from Parent.Name.
            Parent = owner;
            Configure(methodInfo);
            Properties = new PropertyParameterMappingCollection(this);
            Relations = new RelationParameterMappingCollection(this);
        }

        public Class Parent { get; private set; }

        public MethodInfo MethodInfo { get; set; }

        public bool IsExtension { get; set; }

        public bool IsGlobalMethod { get; set; }

        public bool IsInstance { get; set; }

        /// <summary>
        /// A method that works on a set of instances, given as its first parameter.
        /// </summary>
        public virtual bool IsCollectionMethod
        {
            // Configure always sets IsInstance or IsGlobalMethod, so this holds only when both are
            // cleared afterwards.
            get { return !IsInstance && !IsGlobalMethod; }
        }

        public string Title { get; set; }
        public string InvokedMessage { get; set; }
        public string ConfirmMessage { get; set; }
        public string IntroMessage { get; set; }
        public string GroupName { get; set; }
        public string ExecuteLabel { get; set; }

        public PropertyParameterMappingCollection Properties { get; private set; }

        public RelationParameterMappingCollection Relations { get; private set; }

        protected virtual void Configure(MethodInfo methodInfo)
        {
            MethodInfo = methodInfo;
            Type = methodInfo.ReturnType;
            ContentType = GetCorrectType(methodInfo.ReturnType);
            ID = Guid.NewGuid();
            Name = methodInfo.Name;
            // For an owner named Order and a method Ship the key is built from "Order_Ship".
            ResourceKey = GetCompatibleResourceKey(string.Format("{0}_{1}", Parent.Name, methodInfo.Name));
            MappingType = MappingType.Method;
            IsExtension = methodInfo.IsDefined(typeof(ExtensionAttribute), false);
            // A static extension method gets its instance as the first argument, so it counts as
            // an instance method and not a global one; a plain static method is global.
            IsInstance = !methodInfo.IsStatic || IsExtension;
            IsGlobalMethod = methodInfo.IsStatic && !IsExtension;
            foreach (ChainedMappingAttribute item in methodInfo.GetCustomAttributesInChain<ChainedMappingAttribute>())
            {
                item.Apply(this);
            }
            foreach (InstanceMappingAttribute attribute in methodInfo.GetCustomAttributes<InstanceMappingAttribute>(true))
            {
                attribute.Apply(this);
            }
        }

        public override NavigatableItem Navigate(string location)
        {
            // Properties win over Relations for a name found in both; a name in neither throws
            // with the path "Name.location".
            NavigatableItem result = Properties[location];
            if (result == null)
            {
                result = Relations[location];
            }
            if (result == null)
            {
                throw new PathNotFoundException(string.Format("{0}.{1}", Name, location));
            }
            return result;
        }
    }
}
