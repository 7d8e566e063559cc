using System;
using System.Collections.Generic;
using System.Globalization;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The installation's options, kept in the GLOBALSETTINGS table (SECTIONNAME, KEYNAME,
    /// KEYVALUE as text) and cached in memory. Get converts the stored text to the type of the
    /// default and answers the default for a missing or unreadable value. The cache is read whole
    /// on first use, is read again once it is older than ExpirySeconds, and is dropped by Reset and
    /// on a database reset.
    /// </summary>
    [DatabaseReset("OnDatabaseReset", "Base", ResetPriority.Finance)]
    public class GlobalSettingsCache
    {
        public const int ExpirySeconds = 60;

        private static readonly GlobalSettingsCache _base = new GlobalSettingsCache();
        private readonly object _lock = new object();
        private Dictionary<string, string> _values;
        private DateTime _loaded;

        /// <summary>The cache of the "Base" database.</summary>
        public static GlobalSettingsCache Base
        {
            get { return _base; }
        }

        public bool IsAnyExpired
        {
            get { return _values == null || (DateTime.UtcNow - _loaded).TotalSeconds > ExpirySeconds; }
        }

        /// <summary>
        /// Reads all rows again; without force only when the cache is missing or expired.
        /// </summary>
        public void LoadCache(bool force)
        {
            lock (_lock)
            {
                if (!force && !IsAnyExpired)
                {
                    return;
                }
                Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (GlobalSetting s in WORMapperBusinessBase<GlobalSetting>.GetList(string.Empty, "GLOBALSETTINGNO"))
                {
                    values[MakeKey(s.SectionName, s.KeyName)] = s.KeyValue;
                }
                _values = values;
                _loaded = DateTime.UtcNow;
            }
        }

        private bool TryGetText(string section, string key, out string text)
        {
            if (IsAnyExpired)
            {
                LoadCache(false);
            }
            Dictionary<string, string> values = _values;
            return values.TryGetValue(MakeKey(section, key), out text) && text != null;
        }

        private void Store(string section, string key, string text)
        {
            GlobalSetting row = WORMapperBusinessBase<GlobalSetting>.GetFirst("SECTIONNAME={0} AND KEYNAME={1}", "GLOBALSETTINGNO", section, key);
            if (row == null)
            {
                row = WORMapperBusinessBase<GlobalSetting>.Create();
                row.SectionName = section;
                row.KeyName = key;
            }
            row.KeyValue = text;
            row.Save();
            lock (_lock)
            {
                if (_values != null)
                {
                    _values[MakeKey(section, key)] = text;
                }
            }
        }

        private static string MakeKey(string section, string key)
        {
            return (section ?? string.Empty) + "\\" + (key ?? string.Empty);
        }

        /// <summary>
        /// The option's value as the type of defaultValue (bool, the integer types, decimal,
        /// double, string, DateTime, enums); defaultValue when the option is missing or its text
        /// does not convert.
        /// </summary>
        public static T Get<T>(string section, string key, T defaultValue)
        {
            string text;
            if (!_base.TryGetText(section, key, out text))
            {
                return defaultValue;
            }
            object value;
            return SettingText.TryConvert(text, typeof(T), out value) ? (T)value : defaultValue;
        }

        /// <summary>
        /// Same as Get with the empty string as default.
        /// </summary>
        public static string Get(string section, string key)
        {
            return Get(section, key, string.Empty);
        }

        /// <summary>
        /// Stores the option (inserting its row when missing) and updates the cache.
        /// </summary>
        public static void Write<T>(string section, string key, T value)
        {
            _base.Store(section, key, SettingText.ToText(value));
        }

        /// <summary>Drops the cached values; the next read loads them again.</summary>
        public static void Reset()
        {
            lock (_base._lock)
            {
                _base._values = null;
            }
        }

        public static void OnDatabaseReset(string databaseKey)
        {
            Reset();
        }

        #region Named options

        /// <summary>Per-crib (per-site) security is on.</summary>
        public static bool CribSecurity
        {
            get { return Get("Options", "CribSecurity", false); }
        }

        public static bool EnableSiteFiltering
        {
            get { return Get("Options", "EnableSiteFiltering", false); }
        }

        /// <summary>Items carry comma-listed extended access codes instead of one-letter codes.</summary>
        public static bool UseExtendedItemAccessCodes
        {
            get { return Get("Options", "UseExtendedItemAccessCodes", false); }
        }

        /// <summary>The FTP address outgoing Prophet 21 files are sent to (Prophet21/OutgoingFtpAddress); null when none is set or it is no URI.</summary>
        public static Uri Prophet21OutgoingFtpAddress
        {
            get
            {
                string text = Get("Prophet21", "OutgoingFtpAddress", string.Empty);
                Uri uri;
                return !string.IsNullOrEmpty(text) && Uri.TryCreate(text, UriKind.Absolute, out uri) ? uri : null;
            }
        }

        /// <summary>The database has the version 10 schema (see Compatibility10).</summary>
        public static bool IsLegacyCompatible
        {
            get { return Compatibility10.GetIsVersion10Compatible(); }
        }

        public static bool IsWarehouseEnabled
        {
            get { return Get("Options", "EnableDataWarehouse", false); }
        }

        public static bool EnableScheduledPriceChange
        {
            get { return Get("Options", "EnableScheduledPriceChange", false); }
        }

        public static bool PreventOrderingExpiredItems
        {
            get { return Get("Options", "PreventOrderingExpiredItems", false); }
        }

        public static bool AutoRequired
        {
            get { return Get("Options", "AutoRequired", false); }
        }

        public static bool AutoPromised
        {
            get { return Get("Options", "AutoPromised", false); }
        }

        /// <summary>0 off, 1 on, 2 on for every bin.</summary>
        public static int AutoPurchase
        {
            get { return Get("Options", "AutoPurchase", 0); }
        }

        public static decimal SalesTax
        {
            get { return Get("Options", "SalesTax", 0m); }
        }

        public static decimal SalesTaxPercentage
        {
            get { return Get("Options", "SalesTaxPercentage", 0m); }
        }

        public static string NextPONumber
        {
            get { return Get("Options", "NextPONumber", string.Empty); }
            set { Write("Options", "NextPONumber", value); }
        }

        public static string DataPath
        {
            get { return Get("Options", "DataPath", string.Empty); }
        }

        public static string UpdatePath
        {
            get { return Get("Options", "UpdatePath", string.Empty); }
        }

        public static string CustomPath
        {
            get { return Get("Options", "CustomPath", string.Empty); }
        }

        public static string LogPath
        {
            get { return Get("Options", "LogPath", string.Empty); }
        }

        public static string DropBoxPath
        {
            get { return Get("Options", "DropBoxPath", string.Empty); }
        }

        #endregion
    }
}
