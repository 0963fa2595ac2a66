/*
 * Maps a static method that returns the related value, attached to a Class as a relation instead
 * of a property. The constructor derives the type, name, resource key and a fresh ID from the
 * method. GetValue calls the method with a Type argument. Label falls back from the resource text
 * to a title translation of Name.
 */
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Resources;
using System;
using System.Reflection;
using static CALRIBEX.LANVARO.Mapping.Mapping;

namespace CALRIBEX.LANVARO.Mapping
{
    public class RootRelation : Relation, IRelatedMapping
    {
        private MethodInfo _methodInfo;
        public MethodInfo MethodInfo
        {
            get
            {
                return _methodInfo;
            }
        }

        public override string Label
        {
            get
            {
                // With no current Application, the raw ResourceKey is the label.
                if (Application.Current == null) return ResourceKey;
                // If base.Label still equals the key, the model's title translation of Name is
                // tried. A translation that returns Name unchanged is treated as missing, and
                // base.Label is used.
                if (base.Label == ResourceKey)
                {
                    string resultWithoutResourceFormat = Application.Current.Mapping.Model.GetTitleTranslation(Name);
                    if (resultWithoutResourceFormat == Name)
                    {
                        return base.Label;
                    }
                    return resultWithoutResourceFormat;
                }
                return base.Label;
            }
        }

        public RootRelation(Class owner, MethodInfo methodInfo)
        {
            Type = methodInfo.ReturnType;
            ContentType = CALRIBEX.LANVARO.Mapping.Mapping.GetCorrectType(methodInfo.ReturnType);
            ID = Guid.NewGuid();
            // For example, method All declared on Repository gives the Name "RepositoryAll", and
            // with owner Order the key is made from "Order_RepositoryAll".
            Name = string.Format("{0}{1}", methodInfo.DeclaringType.Name, methodInfo.Name);
            ResourceKey = GetCompatibleResourceKey(string.Format("{0}_{1}", owner.Name, Name));
            IsNullable = true;
            Parent = owner;
            MappingType = MappingType.Relation;
            _methodInfo = methodInfo;
            MappingType = MappingType.RootRelation;
        }

        public virtual Class Mapping
        {
            get
            {
                return ContentType.GetMapping();
            }
        }

        public object GetValue(Type type)
        {
            // Invoked with a null target, so the method must be static and take exactly one Type
            // parameter.
            return _methodInfo.Invoke(null, new object[] { type });
        }
        public override NavigatableItem Navigate(string location)
        {
            return Mapping.Navigate(location);
        }
    }
}
