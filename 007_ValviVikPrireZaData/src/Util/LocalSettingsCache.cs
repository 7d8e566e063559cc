using System;
using System.Configuration;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Options of this machine (not of the database), read from the application's appSettings under
    /// the key "section\key" (for example "Options\Performance\FastTransfers"). A missing or
    /// unreadable value answers the default.
    /// </summary>
    public static class LocalSettingsCache
    {
        public static T Get<T>(string section, string key, T defaultValue)
        {
            string text = ConfigurationManager.AppSettings[section + "\\" + key];
            object value;
            if (text == null || !SettingText.TryConvert(text, typeof(T), out value))
            {
                return defaultValue;
            }
            return (T)value;
        }
    }
}
