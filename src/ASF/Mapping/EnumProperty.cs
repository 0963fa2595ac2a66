using System;
using System.Collections.Generic;
using System.Reflection;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    /// <summary>
    /// Enumeration property mapping
    /// </summary>
    public class EnumProperty :
        Property
    {
        /// <summary>
        /// Maps each enum value, as an int, to the resource key "EnumTypeName_MemberName". It is
        /// filled by Configure.
        /// </summary>
        Dictionary<int, string> _values = new Dictionary<int, string>();
        
        protected EnumProperty()
            : base() { }

        internal EnumProperty(Class owner, PropertyInfo propertyInfo)
            : base(owner, propertyInfo) { }
      
        /// <summary>
        /// The argument is the object that owns the property, not the property value. The int read
        /// from it is used to look up the label.
        /// </summary>
        public override string GetLabel(object value)
        {
            object enumValue = GetValue(value, false);
            return this.GetLabel((int)enumValue);
        }

        public string GetLabel(int value)
        {
            return ResourceManager.Title.GetResource(Values[value]);
        }

        /// <summary>
        /// Returns the localized title from Values, not the raw resource key.
        /// </summary>
        public string GetEnumValue(int value)
        {
            return Values[value];
        }

        public override object GetValue(object o, bool createDefault)
        {
            object value =  this.PropertyInfo.GetValue(o, null);
            // A null property value reads as 0.
            return value == null ? 0 : (int)value;
        }

        protected internal override void DoSetValue(object instance, object value)
        {
            if (value == null)
                return;
            
            // Converts a number, such as 2, into the member of the ContentType enum that has that
            // value. A null value is ignored and leaves the property unchanged.
            value = Enum.ToObject(ContentType, value);
            this.PropertyInfo.SetValue(instance, value, null);
        }

        /// <summary>
        /// Builds a new dictionary of localized titles on every access, so changes to it do not
        /// reach _values.
        /// </summary>
        public Dictionary<int, string> Values
        {
            get
            {
                //Localize the titles
                Dictionary<int, string> result = new Dictionary<int,string>();
                foreach (var i in _values)
                {
                    string title = ResourceManager.Title.GetResource(i.Value);
                    result.Add(i.Key, title);
                }
                return result;
            }
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);

            IsEnum = true;
            Array values = Enum.GetValues(t.PropertyType);
            string[] names = Enum.GetNames(t.PropertyType);

            int index = 0;
            // Enum.GetValues and Enum.GetNames are walked in parallel by index. For example, with
            // enum Color { Red = 1 }, the value 1 maps to the key "Color_Red".
            foreach (int value in values)
            {
                string resourceKey = string.Format("{0}_{1}", t.PropertyType.Name, names[index]);
                _values.Add(value, resourceKey);
                index++;
            }
            IsNullable = false;
        }
    }
}
