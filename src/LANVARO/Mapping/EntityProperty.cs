using System;
using System.Reflection;
using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Resources;
using CALRIBEX.LANVARO.Diagnostics;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Beschreibt ein <see cref="Property">Attribut</see> einer <see cref="Model">dynamischen Datenstruktur</see>, welches
    /// auf einen Datensatz verweist.
    /// </summary> 
    public class EntityProperty: Property, IRelatedMapping
    {
        /// <summary>
        /// Liefert das Label, welches anstelle des <paramref name="value">übergebenen Wertes</paramref>
        /// dargestellt werden soll.
        /// </summary>
        /// <param name="value">
        /// Der im Client vorhandene Wert.
        /// </param>
        public override string GetLabel(object value)
        {
		    // A null value always yields an empty label, so the format string is never applied to
		    // null.
		    if (value != null) {
			    // FormatString receives the value as placeholder zero, e.g. "#{0}" with 7 gives
			    // "#7".
			    if(!string.IsNullOrEmpty(this.FormatString)) {
				    return string.Format(this.FormatString, value);
			    }
			    return value.ToString();
		    }
		    return string.Empty;	
	    }
        
        protected EntityProperty()
        {
        }

		internal EntityProperty(Class owner, PropertyInfo propertyInformation)
			: base(owner, propertyInformation)
		{
		}

		#region Overridden Members

		/// <summary>
		/// Searchability follows the mapping of the referenced record, so this throws when
		/// ContentType is null and Mapping returns null.
		/// </summary>
		public override bool IsSearchable
		{
			get { return this.Mapping.IsSearchable; }
		}

		/// <summary>
		/// Konfiguriert das Attribut.
		/// </summary>
		/// <param name="t">Die Informationen zum Objekt</param>
		protected override void Configure(PropertyInfo t)
		{
			base.Configure(t);

			// Set after base.Configure so that this mapping type replaces whatever the base
			// assigned.
			this.MappingType = MappingType.DynamicEnumerator;
		}

		/// <summary>
		/// Liefert den Mapping-Pfad dieses Attributes.
		/// </summary>
		public string MappingPath
		{
			get
			{                
                // Fails with a null reference when ContentType is null, because Mapping then
                // returns null.
                return this.Mapping.GetFullPath().ToString();
			}
		}

		/// <summary>
		/// Liefert das Mapping des im Attribut enthaltenen Objektes.
		/// </summary>
		public Class Mapping
		{
			get
			{
				// Without a content type there is no mapping to resolve, so null is returned
				// instead of calling GetMapping.
				if (this.ContentType == null)
				{
					return null;
				}
                return this.ContentType.GetMapping();
            }
		}

		/// <summary>
		/// Liefert ein verkettetes <see cref="Attribute">Attribut</see>, aufgelöst von der übergebenen <paramref name="location">Identifikation im Client</paramref>
		/// </summary>
		/// <param name="location">Die Schlüsselreferenz im Client</param>
        public override NavigatableItem Navigate(string location)
        {
            // Resolution is delegated to the mapping of the referenced record; a null Mapping
            // throws here.
            return Mapping.Navigate(location);
        }

        public override NavigatableItem NavigateTo(Path path)
        {
            return this.Mapping.NavigateTo(path);
        }
		#endregion
    }
}
