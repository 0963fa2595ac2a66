/*
 * Builds, for an enum-typed parameter, a table from each enum value to its display title. Each
 * title is looked up in the title resources under a key made from the enum type name and the
 * member name.
 */
namespace CALRIBEX.ASF.Mapping
{
    using CALRIBEX.ASF.Resources;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public class EnumParameterMapping : PropertyParameterMapping
    {
        private Dictionary<int, string> _values = new Dictionary<int, string>();

        public EnumParameterMapping(MethodMapping owner, ParameterInfo parameter)
            : base(owner, parameter)
        {
        }

        protected override void Configure(ParameterInfo parameter)
        {
            base.Configure(parameter);
            this.IsEnum = true;
            Array values = Enum.GetValues(parameter.ParameterType);
            string[] names = Enum.GetNames(parameter.ParameterType);

            int i = 0;
            // Each value is cast to int. The names are paired with the values by position, because
            // GetValues and GetNames return the members in the same order.
            foreach (int item in values)
            {
                // For example, member Red of enum Color gives the key Color_Red.
                string key = string.Format("{0}_{1}", parameter.ParameterType.Name, names[i]);
                string title = global::CALRIBEX.ASF.Resources.ResourceManager.Title.GetResource(key);
                // Add throws on a repeated key, so two members that share one value stop
                // configuration here.
                this.Values.Add(item, title);
                i++;
            }
        }

        public Dictionary<int, string> Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
            }
        }
    }
}
