/*
 * Describes one parameter of a model method. The constructor sets Owner before Configure, which
 * reads the parameter's type and name, derives the resource key from the owner's key and applies
 * the parameter's chained mapping attributes. CreateMapping picks the related-item subclass by
 * whether the parameter type is a collection.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Reflection;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Model.DataFilter;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// A parameter of a model method.
    /// </summary>
    public abstract class ParameterMapping : NavigatableItem
    {
        /// <summary>
        /// Leaves Owner and ParameterInfo unset, and Configure is not run.
        /// </summary>
        protected ParameterMapping()
        {
        }

        protected ParameterMapping(MethodMapping owner, ParameterInfo parameter)
        {
            Owner = owner;
            // Configure is virtual and runs from here, so a subclass override runs before that
            // subclass's own constructor body.
            Configure(parameter);
        }

        public MethodMapping Owner { get; private set; }

        public ParameterInfo ParameterInfo { get; set; }

        public bool IsEntity { get; set; }

        public bool IsEnum { get; set; }

        public bool IsRequired { get; set; }

        public string ValidationExpression { get; set; }

        public string ValidationMessage { get; set; }

        public ConditionalAvailabilitySettings ConditionalAvailability { get; set; }

        public IDataFilter Filter { get; set; }

        protected virtual void Configure(ParameterInfo parameter)
        {
            ParameterInfo = parameter;
            Type = parameter.ParameterType;
            ContentType = GetCorrectType(parameter.ParameterType);
            ID = Guid.NewGuid();
            Name = parameter.Name;
            // For the method key "Order_Ship" and a parameter named address, the key is built from
            // "Order_Ship_address".
            ResourceKey = GetCompatibleResourceKey(string.Format("{0}_{1}", Owner.ResourceKey, parameter.Name));
            foreach (ChainedMappingAttribute item in CustomAttributeExtensions.GetCustomAttributes<ChainedMappingAttribute>(parameter, true))
            {
                item.Apply(this);
            }
        }
    }

    /// <summary>
    /// A parameter that takes related items rather than a plain value.
    /// </summary>
    public class RelatedItemParameterMapping : ParameterMapping
    {
        public RelatedItemParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        /// <summary>
        /// Collections become collection parameters, anything else a single related item.
        /// </summary>
        public static RelatedItemParameterMapping CreateMapping(MethodMapping owner, ParameterInfo parameter)
        {
            // Only two results are possible: a collection parameter mapping, or a single relation
            // parameter mapping for every other type.
            if (ReflectionHelper.IsCollection(parameter.ParameterType))
            {
                return new RelatedCollectionParameterMapping(owner, parameter);
            }
            return new RelationParameterMapping(owner, parameter);
        }
    }
}
