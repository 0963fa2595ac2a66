/*
 * Walks every class in the model and each of its mapped items, collecting errors in a
 * ModelValidationResult instead of throwing. For each item it climbs the content type's base chain
 * until the model holds a type. An entity-typed item that is not an interface and finds none is
 * reported. For a related item, reading RelatedProperty is the check: an
 * InversePropertyNotFoundException becomes an error carrying its message. Each applied module then
 * adds its own findings to the same result.
 */
#region Using Directives

using System;
using System.Linq;
using System.Reflection;
using CALRIBEX.LANVARO.Mapping;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Validator
{
    /// <summary>
    /// Checks the model of the running application: every related property must exist on the
    /// related type, every entity a class refers to must be in the model, and each applied module
    /// checks itself.
    /// </summary>
    public static class Validator
    {
        public static ModelValidationResult Validate()
        {
            var result = new ModelValidationResult();
            var model = Application.Current.Mapping.Model;
            foreach (var mapping in model.GetModel(false))
            {
                foreach (var item in mapping.AllItems())
                {
                    var type = item.ContentType;
                    while (type != null && !model.IsTypeLoaded(type))
                    {
                        type = type.BaseType;
                    }
                    if (item.IsEntityType && !item.ContentType.IsInterface && type == null)
                    {
                        result.Add(ModelValidationType.Error, mapping.ContentType, item.Name, string.Format("the type {0} is not in the model", item.ContentType.FullName));
                    }
                    if (item.IsRelated)
                    {
                        try
                        {
                            // The value is not used. Only whether reading it throws matters.
                            var related = item.RelatedProperty;
                        }
                        catch (InversePropertyNotFoundException ex)
                        {
                            result.Add(ModelValidationType.Error, mapping.ContentType, item.Name, ex.Message);
                        }
                    }
                }
            }
            foreach (var module in Application.Current.Mapping.Modules.Modules)
            {
                module.Validate(result);
            }
            return result;
        }
    }
}
