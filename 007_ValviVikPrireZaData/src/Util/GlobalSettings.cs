using System;

using Csla.WORMapper;
using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The installation's options (GLOBALSETTINGS rows, see <see cref="GlobalSetting"/>) read
    /// straight from the database by section and key, and the start-up of the "Base" database.
    /// </summary>
    public static class GlobalSettings
    {
        public const string DatabaseKey = "Base";

        /// <summary>
        /// The number of option rows matching the filter ({0}, {1}, ... take the arguments).
        /// </summary>
        public static int Count(string filter, params object[] args)
        {
            return WORMapperBusinessBase<GlobalSetting>.Count(filter, args);
        }

        /// <summary>
        /// The value of the option in that section with that key, read from the database (not the
        /// cache) and converted to T; default(T) when it is missing or does not convert.
        /// </summary>
        public static T GetField<T>(string section, string key)
        {
            GlobalSetting s = WORMapperBusinessBase<GlobalSetting>.GetFirst(
                "SECTIONNAME={0} AND KEYNAME={1}", "GLOBALSETTINGNO", section, key);
            if (s == null || s.KeyValue == null)
            {
                return default(T);
            }
            object value;
            return SettingText.TryConvert(s.KeyValue, typeof(T), out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Runs the database-reset handlers of the "Base" database (dropping what the caches
        /// hold) and loads the options again, before a process serves requests.
        /// </summary>
        public static void ForceDatabaseInitialization()
        {
            DatabaseReset.Reset(DatabaseKey);
            GlobalSettingsCache.Base.LoadCache(true);
        }
    }
}
