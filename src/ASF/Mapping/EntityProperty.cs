/*
 * Maps a property whose content type is itself a mapped entity. Searchability, the mapping path
 * and navigation are all passed on to that entity's class mapping. Configure sets the mapping type
 * to DynamicEnumerator.
 */
using System.Reflection;
using CALRIBEX.ASF.Model;

namespace CALRIBEX.ASF.Mapping
{
    public class EntityProperty :
        Property,
        IRelatedMapping
    {
        protected EntityProperty()
            : base()
        {
        }

        internal EntityProperty(Class owner, PropertyInfo propertyInformation)
            : base(owner, propertyInformation)
        {

        }

        /// <summary>
        /// Needs ContentType to be set, because Mapping is null without it.
        /// </summary>
        public override bool IsSearchable
        {
            get
            {
                return this.Mapping.IsSearchable;
            }
        }

        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            this.MappingType = MappingType.DynamicEnumerator;
        }

        /// <summary>
        /// A null value gives an empty string. Otherwise the value goes through FormatString when
        /// one is set, or through ToString when it is not.
        /// </summary>
        public override string GetLabel(object value)
        {
            if (value != null)
            {
                if (!string.IsNullOrEmpty(FormatString))
                {
                    return string.Format(FormatString, value);
                }
                else
                {
                    return value.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the mapping path for this property.
        /// </summary>
        public string MappingPath
        {
            get
            {
                return this.Mapping.GetFullPath().ToString();
            }
        }

        /// <summary>
        /// Found again on every access from ContentType. Null when ContentType is null.
        /// </summary>
        public Class Mapping
        {
            get
            {
                if (ContentType == null)
                    return null;
                else
                    return ContentType.GetMapping();
            }
        }

        public override NavigatableItem Navigate(string location)
        {
            return this.Mapping.Navigate(location);
        }

        public override NavigatableItem NavigateTo(Path path)
        {
            return Mapping.NavigateTo(path);
        }
    }
}
