/*
 * Parameter mappings for property-like method parameters. The base type sets MappingType.Property,
 * and subclasses flag entity or enum parameters after the base configuration has run. The entity
 * variant resolves a Class mapping from ContentType, and the enum variant lists values with
 * display texts.
 */
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Mapping
{
    public class PropertyParameterMapping : ParameterMapping
    {

        protected PropertyParameterMapping() { }
        internal PropertyParameterMapping(MethodMapping owner, ParameterInfo parameter) : base(owner, parameter) { }

        protected override void Configure(ParameterInfo parameter)
        {
            // Set before base.Configure runs, so the value is already in place during that call.
            MappingType = MappingType.Property;
            base.Configure(parameter);
        }
    }


    public class EntityParameterMapping : PropertyParameterMapping, IRelatedMapping
    {
        public EntityParameterMapping(MethodMapping owner, ParameterInfo parameter) : base(owner, parameter) { }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);
            IsEntity = true;
        }

        public bool IsSearchable
        {
            get { return this.Mapping.IsSearchable; }
        }

        public Class Mapping
        {
            get
            {
                // Returns null instead of calling GetMapping when there is no content type.
                if (ContentType == null)
                    return null;

                return ContentType.GetMapping();
            }
        }

        public string MappingPath
        {
            get { return this.Mapping.GetFullPath().ToString(); }
        }
    }

    public class EnumParameterMapping : PropertyParameterMapping
    {
        public EnumParameterMapping(MethodMapping owner, ParameterInfo parameter) : base(owner, parameter) { }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);
            IsEnum = true;
        }
        public System.Collections.Generic.Dictionary<int, string> GetValues()
        {
            System.Collections.Generic.Dictionary<int, string> values = new System.Collections.Generic.Dictionary<int, string>();

            var valuesArray = Enum.GetValues(this.ParameterInfo.ParameterType);
            var names = Enum.GetNames(this.ParameterInfo.ParameterType);

            int i = 0;

            // Enum.GetValues and Enum.GetNames list members in the same sorted order, so index i
            // pairs each value with its name.
            foreach (int val in valuesArray)
            {
                // The key is the type name plus the member name, e.g. an enum Color with Red = 1
                // gives value 1 and key "Color_Red".
                var key = string.Format("{0}_{1}", ParameterInfo.ParameterType.Name, names[i]);

                // Without a current Application, the raw key is used as the display text.
                var text = Application.Current == null ? key : Application.Current.Mapping.Model.GetTitleTranslation(key);

                values.Add(val, text);
                i++;
            }
            return values;
        }

    }

}
