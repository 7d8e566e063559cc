using System;
using System.Collections.Generic;
using System.Data;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Tells whether a table's rows may be changed by database triggers when saved, so a saved
    /// object must be reloaded to show what was stored ("pessimistic reload"). The enterprise
    /// (multi-site) setup is the one whose tables carry such triggers; the tables that have
    /// triggers are read once from the "Base" database's catalogue.
    /// </summary>
    public static class TriggerTableHelper
    {
        private static readonly object _lock = new object();
        private static HashSet<string> _triggerTables;
        private static bool _isEnterprise;

        /// <summary>
        /// Whether the installation runs as an enterprise (set from the licence flags).
        /// </summary>
        public static bool IsEnterprise
        {
            get { return _isEnterprise; }
            set
            {
                lock (_lock)
                {
                    _isEnterprise = value;
                    _triggerTables = null;
                }
            }
        }

        /// <summary>
        /// True when the installation is an enterprise one and the table has database triggers.
        /// </summary>
        public static bool IsPessimisticReload(string tableName)
        {
            if (!_isEnterprise || string.IsNullOrEmpty(tableName))
            {
                return false;
            }
            return GetTriggerTables().Contains(tableName);
        }

        private static HashSet<string> GetTriggerTables()
        {
            lock (_lock)
            {
                if (_triggerTables == null)
                {
                    HashSet<string> tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    DataTable dt = SQLCommandDataTableParams.Execute(
                        "SELECT DISTINCT event_object_table FROM information_schema.triggers WHERE event_object_schema = current_schema()",
                        "Base");
                    foreach (DataRow r in dt.Rows)
                    {
                        tables.Add(Convert.ToString(r[0]));
                    }
                    _triggerTables = tables;
                }
                return _triggerTables;
            }
        }
    }
}
