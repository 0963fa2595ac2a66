/*
 * Checks an entity against its class mapping and recurses into related items and collections,
 * stopping at the first failure. A property or relation whose Validate returns any result makes
 * the whole value invalid. Related values are checked with the relation's own mapping rather than
 * a mapping looked up from their runtime type.
 */
using CALRIBEX.LANVARO.Mapping;
using System.Collections;
using System.Linq;

namespace CALRIBEX.LANVARO.Model.Validator
{
    public class EntityValidator
    {
        public bool IsValid(IEntity value)
        {
            // The top-level mapping is taken from the entity's runtime type.
            Class mapping = value.GetType().GetMapping();
            return IsValid(mapping, value);
        }

        private bool IsValid(Mapping.Class mapping, object value)
        {
            foreach (var p in mapping.Properties)
            {
                if (p.Validate(value).Any())
                    return false;
            }

            foreach (var r in mapping.Relations)
            {
                if (r.Validate(value).Any())
                    return false;

                // The relation is first validated as a whole, then each element of a collection
                // of entities or components against the related mapping.
                if (r is RelatedCollection)
                {
                    if (!IsValid(r as RelatedCollection, (r as RelatedCollection).GetValues(value)))
                    {
                        return false;
                    }
                }
                if (r is RelatedItem && !IsValid(r as RelatedItem, value))
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsValid(Mapping.RelatedItem mapping, object value)
        {
            // Only POCO or non-entity related values are descended into. A related entity is
            // checked by the relation's own Validate, and its properties are not rechecked here.
            if (mapping.IsPocoType || !mapping.IsEntityType)
            {
                var v = mapping.GetValue(value);

                if (!IsValid(mapping.Mapping, v))
                    return false;
            }

            return true;
        }

        private bool IsValid(Mapping.RelatedCollection mapping, IEnumerable values)
        {
            // A null collection counts as valid. Otherwise each element must pass against the
            // related mapping, and the first failing element ends the check.
            if (values != null)
                foreach (var v in values)
                {

                    if (!IsValid(mapping.Mapping, v))
                        return false;
                }

            return true;
        }
    }
}
