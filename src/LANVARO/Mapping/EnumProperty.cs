using System;
using System.Collections.Generic;

using System.Reflection;
using CALRIBEX.LANVARO;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Beschreibt ein <see cref="Property">Attribut</see>, welches ein Enumertionswert beinhaltet.
    /// </summary> 
    public class EnumProperty : Property
    {
        /// <summary>
        /// Holds the numeric enumeration value as the key and the untranslated resource key
        /// "Type_Name" as the value.
        /// </summary>
        private Dictionary<int, string> _values = new Dictionary<int, string>();

        public override string GetLabel(object value)
        {
            // liefert den Numerischen Wert des Properties
            object index = GetValue(value, false);
            // The cast assumes GetValue returns a boxed int, which holds for this class because
            // null becomes 0.
            return this.GetLabel((int)index);
        }

        /// <summary>
        /// Liefert das Label eines Wertes.
        /// </summary>
        /// <param name="value">
        /// Ein Numerischer Wert , welcher die Label-Position angibt.
        /// </param>
        public string GetLabel(int value)
        {
            if (Application.Current == null) {
                // Without a current application the untranslated key is returned, and a value
                // missing from Values throws KeyNotFoundException.
                return this.Values[value];
            }
            // Values already translates each entry, so the title translation runs here a second
            // time on a translated text.
            return Application.Current.Mapping.Model.GetTitleTranslation(this.Values[value]);
        }

        /// <summary>
        /// Liefert die Enumerationskonstante anhand eines über den Client gelieferten Indexwert
        /// </summary>
        public string GetEnumValue(int value) {
            // Returns the translated entry from Values, not the raw enumeration name.
            return this.Values[value];
        }

        public override object GetValue(object o, bool createDefault)
        {
            object result = PropertyInfo.GetValue(o, null);
            // Null is mapped to 0 so that no null entry has to exist among the enumeration values.
            if (result == null)
            {
                // Es werden nur die Werte der Enumeration verwendet. Dann muss kein NULL-Wert in die Enumeration mittrainiert werden
                // um im Nachhinein einen Wert mit 0 zu verwenden. Außerdem kommt es später beim Parsen des Wertes im Client zu einem Laufzeitfehler:
                // C# .NET: Requested value is outside the bounds of the array.
                return 0;
            }

            // Unboxing to int only works when the enumeration's underlying type is int.
            return (int)result;
        }

        /// <summary>
        /// Setzt den Wert innerhalb des Objektes. Diese Methode ist "Protected" und kann nur vom Schalter verwendet werden.
        /// Manuelles Setzen ausserhalt der Klasse von Feldwerten, das diese nicht gescriptet sind, verursacht Fehler im Client.
        /// </summary>
        protected internal override void DoSetValue(object instance, object value) {

            PropertyInfo propertyToSet = this.PropertyInfo;

            // A null value leaves the current property value unchanged.
            if (value == null) {
                return;
            }

            // Converts the numeric value into the enumeration type before assignment, e.g. 2
            // becomes the constant with value 2.
            value = Enum.ToObject(ContentType, value);
            propertyToSet.SetValue(instance, value, null);

        }

        /// <summary>
        /// Konfiguriert das Attribut anhand einer bestimmten Reflektion.
        /// </summary>
        /// <param name="t">Eine Referenz zu einer Funktion, in der zusätzliche Einstellungen vorgenommen werden können.</param>
        protected override void Configure(PropertyInfo t)
        {
            base.Configure(t);
            this.IsEnum = true;

		    // GetValues and GetNames come back in the same order, so the counter index keeps names and
		    // values aligned.
		    Array values = Enum.GetValues(t.PropertyType);
		    string[] names = Enum.GetNames(t.PropertyType);

		    int index = 0;
		    // Casting each item to int requires an int-based enumeration; two constants sharing
		    // one value make Add throw on a duplicate key.
		    foreach (int item in values)
		    {
			    // With enumeration Color and constant Red the key becomes "Color_Red".
			    string resourceKey = String.Format("{0}_{1}", t.PropertyType.Name, names[index]);
                this._values.Add(item, resourceKey);
			    index += 1;
		    }

            // Enumeration properties are never nullable; a null read is reported as 0.
            this.IsNullable = false;
        }

        
        protected EnumProperty()
        {
        }

        internal EnumProperty(Class owner, PropertyInfo propertyInfo) 
            : base(owner, propertyInfo)
        {}

        /// <summary>
        /// Liefert die Auflistung der Werte der Enumeration
        /// </summary>
        public Dictionary<int, string> Values
        {
            get
            {
                // A new dictionary is built on every access, so callers reading many labels pay
                // for one translation pass per read.
                Dictionary<int, string> result = new Dictionary<int ,string>();
                foreach(KeyValuePair<int, string> kvp in _values){
                    string translated;
                    if(Application.Current == null) {
                        translated = kvp.Value;
                    } else {
                        translated = Application.Current.Mapping.Model.GetTitleTranslation(kvp.Value);
                    }
                    result.Add(kvp.Key, translated);
                }
                return result;
            }            
        }

    }
}
