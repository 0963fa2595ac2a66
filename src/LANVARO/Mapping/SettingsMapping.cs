/*
 * Stores settings as named groups of key/value pairs. The group name and the key both pass through
 * ToCamelCase, so differently cased spellings that normalise alike share one entry. Setting a key
 * that already exists overwrites its value.
 */
using System.Collections.Generic;

namespace CALRIBEX.LANVARO.Mapping
{
    public class SettingsMapping
    {
        private Dictionary<string, Dictionary<string, object>> _settings = new Dictionary<string, Dictionary<string, object>>();

        public void SetSetting(string name, string key, object value)
        {
            name = name.ToCamelCase();
            key = key.ToCamelCase();

            if (!_settings.ContainsKey(name))
            {
                _settings.Add(name, new Dictionary<string, object>());
            }

            Dictionary<string, object> settings = this._settings[name];
            if (!settings.ContainsKey(key))
            {
                settings.Add(key, value);
            }
            else
            {
                settings[key] = value;
            }
        }

        public Dictionary<string, Dictionary<string, object>> GetAllSettings()
        {
            // Returns the live dictionary, so any change the caller makes alters the stored
            // settings.
            return _settings;
        }
    }
}
