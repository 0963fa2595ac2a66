/*
 * Builds the parameter mappings of a method in two lists. PropertyParameterMappingCollection takes
 * enum, primary and entity parameters. RelationParameterMappingCollection takes each parameter
 * that is neither primary nor an entity and passes it to
 * RelatedItemParameterMapping.CreateMapping. Both walk the MethodInfo's parameters in declared
 * order, leave out the first one for extension and collection methods, and register each item
 * under its ID plus a name index. The two parameter mapping subclasses only set their MappingType
 * after the base configuration runs.
 */
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class RelatedCollectionParameterMapping : RelatedItemParameterMapping
    {
        internal RelatedCollectionParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);
            // Assigned after base.Configure, so any MappingType the base sets is replaced by this
            // one.
            MappingType = MappingType.RelatedCollection;
        }
    }

    public class RelationParameterMapping : RelatedItemParameterMapping
    {
        internal RelationParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);
            // As with the collection variant, this assignment follows base.Configure so the
            // Relation tag is the one left in place.
            MappingType = MappingType.Relation;
        }
    }

    public class PropertyParameterMappingCollection : IndexedDictionary<Guid, PropertyParameterMapping>
    {
        public PropertyParameterMappingCollection(MethodMapping owner)
        {
            Configure(owner);
        }

        protected void Configure(MethodMapping owner)
        {
            // For an extension or collection method the first parameter is left out, and the flag
            // is cleared after that one skip. For example, Foo(this Order o, int n) maps only n.
            var skip = owner.IsExtension || owner.IsCollectionMethod;

            foreach (var parameterInfo in owner.MethodInfo.GetParameters())
            {
                if (skip)
                {
                    skip = false;
                    continue;
                }

                var corrected = ReflectionHelper.GetCorrectType(parameterInfo.ParameterType);

                // The tests run in order and each match ends with continue, so an enum gets an
                // EnumParameterMapping before the primary and entity tests are tried. A parameter
                // that matches none of the three is not added here.
                if (corrected.IsEnum)
                {
                    var item = new EnumParameterMapping(owner, parameterInfo);
                    Add(item.ID, item);
                    AddIndex(item.ID, item.Name);
                    continue;
                }

                if (ReflectionHelper.IsPrimary(corrected))
                {
                    var item = new PropertyParameterMapping(owner, parameterInfo);
                    Add(item.ID, item);
                    AddIndex(item.ID, item.Name);
                    continue;
                }

                if (ReflectionHelper.Inherits<IEntity>(corrected))
                {
                    var item = new EntityParameterMapping(owner, parameterInfo);
                    Add(item.ID, item);
                    AddIndex(item.ID, item.Name);
                    continue;
                }
            }
        }
    }

    public class RelationParameterMappingCollection : IndexedDictionary<Guid, RelatedItemParameterMapping>
    {
        public RelationParameterMappingCollection(MethodMapping owner)
        {
            Configure(owner);
        }

        protected void Configure(MethodMapping owner)
        {
            var skip = owner.IsExtension || owner.IsCollectionMethod;

            foreach (var parameterInfo in owner.MethodInfo.GetParameters())
            {
                if (skip)
                {
                    skip = false;
                    continue;
                }

                var corrected = ReflectionHelper.GetCorrectType(parameterInfo.ParameterType);

                // Primary and entity parameters are left to PropertyParameterMappingCollection.
                // Every other parameter, after the same first-parameter skip, becomes a related
                // mapping here.
                if (ReflectionHelper.IsPrimary(corrected) || ReflectionHelper.Inherits<IEntity>(corrected))
                {
                    continue;
                }
                else
                {
                    var item = RelatedItemParameterMapping.CreateMapping(owner, parameterInfo);
                    Add(item.ID, item);
                    AddIndex(item.ID, item.Name);
                }
            }
        }
    }
}
