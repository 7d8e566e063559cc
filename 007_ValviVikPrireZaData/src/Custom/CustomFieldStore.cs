/*
 * GetFields builds one TableFields per table, made of parallel name and type arrays plus a
 * name-to-index map, and caches it. The public readers hand out copies of the cached arrays and
 * maps. Load and Save build their SQL in the order of Names, so value arrays are positional:
 * values[i] belongs to Names[i]. The lock guards only the cache lookup and store, and the schema
 * queries run outside it, so two threads may read the same table at once; the later store then
 * replaces the earlier entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Csla.WORMapper;
using Csla.WORMapper.Util;

using Npgsql;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Reads and writes the custom fields of a table's rows: the columns that DATADICTIONARY rows
    /// of the table (BASETABLE) name and that the table really has. Values are handled as text
    /// and converted to the column's type by the database. The names of each table are read once,
    /// again after a database reset.
    /// </summary>
    [DatabaseReset("OnDatabaseReset", "Base", ResetPriority.Finance)]
    public static class CustomFieldStore
    {
        /// <summary>
        /// Names[i] and Types[i] describe the same column; Map gives the index i for a name in any
        /// case.
        /// </summary>
        private class TableFields
        {
            public string[] Names;
            public string[] Types;
            public Dictionary<string, int> Map;
        }

        private static readonly object _lock = new object();
        private static Dictionary<string, TableFields> _tables = new Dictionary<string, TableFields>(StringComparer.OrdinalIgnoreCase);

        public static void OnDatabaseReset(string databaseKey)
        {
            lock (_lock)
            {
                // A new empty dictionary, so every table's names are read again on next use.
                _tables = new Dictionary<string, TableFields>(StringComparer.OrdinalIgnoreCase);
            }
        }

        private static TableFields GetFields(string table)
        {
            lock (_lock)
            {
                TableFields fields;
                if (_tables.TryGetValue(table, out fields))
                    return fields;
            }
            TransactionContext context = TransactionContext.GetTransactionContext("Base");
            // Column names and types of the table come from information_schema; the name is
            // lowercased because PostgreSQL stores unquoted identifiers in lower case, and only
            // schemas on the search path count.
            Dictionary<string, string> columns = context.Run((c, t) =>
            {
                Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                using (NpgsqlCommand cmd = context.ObjectSpace.CreateCommand(c, t,
                    "SELECT column_name, data_type FROM information_schema.columns WHERE table_name = {0} AND table_schema = ANY (current_schemas(false))",
                    new object[] { table.ToLowerInvariant() }))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        result[r.GetString(0)] = r.GetString(1);
                }
                return result;
            });
            List<string> names = new List<string>();
            List<string> types = new List<string>();
            // Dictionary rows come ordered by COLUMNNAME. A name is kept only when the table
            // really has that column and it has not been seen yet in any case. Example: "Color",
            // "COLOR" and "Size", with only color in the table, give Names ["Color"].
            foreach (DataDictionary d in DataDictionary.GetList("BASETABLE={0}", "COLUMNNAME", table))
            {
                string type;
                if (!string.IsNullOrEmpty(d.ColumnName) && columns.TryGetValue(d.ColumnName, out type)
                    && !names.Contains(d.ColumnName, StringComparer.OrdinalIgnoreCase))
                {
                    names.Add(d.ColumnName);
                    types.Add(type);
                }
            }
            TableFields tf = new TableFields { Names = names.ToArray(), Types = types.ToArray(), Map = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) };
            for (int i = 0; i < tf.Names.Length; i++)
                tf.Map[tf.Names[i]] = i;
            lock (_lock)
            {
                _tables[table] = tf;
            }
            return tf;
        }

        /// <summary>The custom field (column) names of the table.</summary>
        public static string[] GetCustomFieldNames(string table)
        {
            // Cloned so that callers cannot change the cached array.
            return (string[])GetFields(table).Names.Clone();
        }

        /// <summary>Custom field name (any case) to its index in GetCustomFieldNames.</summary>
        public static Dictionary<string, int> GetCustomFieldMap(string table)
        {
            return new Dictionary<string, int>(GetFields(table).Map, StringComparer.OrdinalIgnoreCase);
        }

        public static int GetCustomFieldNameCount(string table)
        {
            return GetFields(table).Names.Length;
        }

        /// <summary>The index of the named custom field (any case) in GetCustomFieldNames; -1 for null or a name the table lacks.</summary>
        public static int GetCustomFieldIndex(string table, string name)
        {
            int i;
            return name != null && GetFields(table).Map.TryGetValue(name, out i) ? i : -1;
        }

        /// <summary>The custom field values of the row whose keyColumn is key (nulls for no row or no key).</summary>
        public static string[] Load(string table, string keyColumn, object key)
        {
            TableFields tf = GetFields(table);
            string[] values = new string[tf.Names.Length];
            // With no fields or no key, the result is all nulls and no query runs.
            if (tf.Names.Length == 0 || key == null)
                return values;
            StringBuilder sql = new StringBuilder("SELECT ");
            for (int i = 0; i < tf.Names.Length; i++)
            {
                if (i > 0) sql.Append(", ");
                // Every column is cast to text so that GetString can read it whatever its type.
                sql.Append("CAST(").Append(tf.Names[i]).Append(" AS text)");
            }
            // Table and key column names go into the SQL as given; only the key value is a
            // parameter.
            sql.Append(" FROM ").Append(table).Append(" WHERE ").Append(keyColumn).Append(" = {0}");
            TransactionContext context = TransactionContext.GetTransactionContext("Base");
            return context.Run((c, t) =>
            {
                using (NpgsqlCommand cmd = context.ObjectSpace.CreateCommand(c, t, sql.ToString(), new object[] { key }))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    // When no row matches, every value stays null.
                    if (r.Read())
                    {
                        for (int i = 0; i < values.Length; i++)
                            values[i] = r.IsDBNull(i) ? null : r.GetString(i);
                    }
                }
                return values;
            });
        }

        /// <summary>Writes the values (empty text as null) into the row whose keyColumn is key.</summary>
        public static void Save(TransactionContext context, string table, string keyColumn, object key, string[] values)
        {
            TableFields tf = GetFields(table);
            if (tf.Names.Length == 0 || key == null || values == null)
                return;
            StringBuilder sql = new StringBuilder("UPDATE ").Append(table).Append(" SET ");
            List<object> args = new List<object>();
            // Only min(Names, values) columns are set; when values is shorter, the later fields
            // are left as they are.
            for (int i = 0; i < tf.Names.Length && i < values.Length; i++)
            {
                if (args.Count > 0) sql.Append(", ");
                // The parameter is taken as text and then cast to the column's information_schema
                // type; for an integer column qty at index 0 this gives "qty = CAST(CAST({0} AS
                // text) AS integer)".
                sql.Append(tf.Names[i]).Append(" = CAST(CAST({").Append(args.Count).Append("} AS text) AS ").Append(tf.Types[i]).Append(")");
                args.Add(string.IsNullOrEmpty(values[i]) ? (object)DBNull.Value : values[i]);
            }
            // Nothing to set when values is empty.
            if (args.Count == 0)
                return;
            // The key placeholder follows the value placeholders: two fields use {0} and {1}, so
            // the key is {2}.
            sql.Append(" WHERE ").Append(keyColumn).Append(" = {").Append(args.Count).Append("}");
            args.Add(key);
            // Runs inside the caller's transaction context.
            TransactionContext.Enlist("Base", context).ExecuteCommand(sql.ToString(), args.ToArray());
        }
    }
}
