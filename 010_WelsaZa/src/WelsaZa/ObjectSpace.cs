using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Npgsql;
using NpgsqlTypes;

namespace WelsaZa
{
    /// <summary>
    /// Column facts read from the database's own catalog (information_schema.columns).
    /// </summary>
    [Serializable]
    public class DbColumnInfo
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        /// <summary>Character maximum length; 0 when the column is not a sized text column.</summary>
        public int MaxLength { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public bool IsNullable { get; set; }
        public int Ordinal { get; set; }
        public string Default { get; set; }

        public bool IsText { get { return DataType == "character varying" || DataType == "character" || DataType == "text"; } }
        public bool IsBoolean { get { return DataType == "boolean"; } }
        public bool IsInteger { get { return DataType == "smallint" || DataType == "integer" || DataType == "bigint"; } }
    }

    /// <summary>
    /// One database (connection string + provider) with its entity mappings. Connections are
    /// Npgsql connections to PostgreSQL whatever the Provider value says. The ObjectSpace also
    /// turns SQL with {0}-style placeholders into commands with parameters, reads rows into
    /// member/value pairs and writes entities (insert, update, delete) through IObjectHelper.
    /// </summary>
    public class ObjectSpace
    {
        private readonly MappingSet _mappings = new MappingSet();
        private readonly string _connectionString;
        private readonly string _npgsqlConnectionString;
        private readonly Provider _provider;
        private readonly Dictionary<string, Dictionary<string, DbColumnInfo>> _columns =
            new Dictionary<string, Dictionary<string, DbColumnInfo>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex _placeholder = new Regex(@"\{(\d+)\}", RegexOptions.Compiled);

        public ObjectSpace(Stream mappings, string connectionString, Provider provider)
            : this(LoadDocument(mappings), connectionString, provider)
        {
        }

        /// <summary>
        /// The two numbers are kept for callers that pass them (session and cleanup minutes of
        /// the original settings); they change nothing here.
        /// </summary>
        public ObjectSpace(Stream mappings, string connectionString, Provider provider, int sessionMinutes, int cleanupMinutes)
            : this(mappings, connectionString, provider)
        {
            SessionMinutes = sessionMinutes;
            CleanupMinutes = cleanupMinutes;
        }

        public ObjectSpace(XmlDocument mappings, string connectionString, Provider provider)
        {
            _connectionString = connectionString;
            _npgsqlConnectionString = ToNpgsql(connectionString);
            _provider = provider;
            if (mappings != null)
                Internals.Mappings.Load(_mappings, mappings);
        }

        public int SessionMinutes { get; private set; }
        public int CleanupMinutes { get; private set; }
        public Provider Provider { get { return _provider; } }
        public string ConnectionString { get { return _connectionString; } }
        public MappingSet Mappings { get { return _mappings; } }
        public int CommandTimeout { get; set; }

        private static XmlDocument LoadDocument(Stream s)
        {
            if (s == null) throw new ArgumentNullException("mappings");
            XmlDocument doc = new XmlDocument();
            doc.Load(s);
            return doc;
        }

        /// <summary>
        /// Turns a connection string written for SQL Server or Npgsql (Server, Data Source,
        /// Database, Initial Catalog, User ID, Password, ...) into one Npgsql takes; keywords
        /// Npgsql does not know are dropped.
        /// </summary>
        public static string ToNpgsql(string connectionString)
        {
            DbConnectionStringBuilder src = new DbConnectionStringBuilder();
            src.ConnectionString = connectionString ?? string.Empty;
            NpgsqlConnectionStringBuilder dst = new NpgsqlConnectionStringBuilder();
            foreach (string key in src.Keys)
            {
                string k = key.ToLowerInvariant();
                object v = src[key];
                switch (k)
                {
                    case "data source":
                    case "server":
                    case "address":
                    case "addr":
                    case "network address":
                        string host = Convert.ToString(v, CultureInfo.InvariantCulture);
                        int comma = host.IndexOf(',');
                        if (comma > 0)
                        {
                            int port;
                            if (int.TryParse(host.Substring(comma + 1), out port)) dst.Port = port;
                            host = host.Substring(0, comma);
                        }
                        dst.Host = host;
                        break;
                    case "initial catalog":
                    case "database":
                        dst.Database = Convert.ToString(v, CultureInfo.InvariantCulture);
                        break;
                    case "user id":
                    case "uid":
                    case "user":
                    case "username":
                        dst.Username = Convert.ToString(v, CultureInfo.InvariantCulture);
                        break;
                    case "password":
                    case "pwd":
                        dst.Password = Convert.ToString(v, CultureInfo.InvariantCulture);
                        break;
                    case "connect timeout":
                    case "connection timeout":
                    case "timeout":
                        dst.Timeout = Convert.ToInt32(v, CultureInfo.InvariantCulture);
                        break;
                    default:
                        try { dst[key] = v; } catch (ArgumentException) { } catch (KeyNotFoundException) { }
                        break;
                }
            }
            return dst.ConnectionString;
        }

        /// <summary>The database name of the connection string.</summary>
        public string DatabaseName
        {
            get { return new NpgsqlConnectionStringBuilder(_npgsqlConnectionString).Database; }
        }

        /// <summary>The server (host) of the connection string.</summary>
        public string ServerName
        {
            get { return new NpgsqlConnectionStringBuilder(_npgsqlConnectionString).Host; }
        }

        public NpgsqlConnection OpenConnection()
        {
            NpgsqlConnection c = new NpgsqlConnection(_npgsqlConnectionString);
            c.Open();
            return c;
        }

        #region SQL names and parameters

        /// <summary>
        /// The identifier rule: a table or column name is written lower-cased and in double
        /// quotes. The schema holds every name in lower case (unquoted names in CREATE TABLE fold
        /// to that), so given SQL with unquoted names of any case and the mapper's quoted names
        /// meet the same objects.
        /// </summary>
        public static string SqlName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            if (name.StartsWith("\"", StringComparison.Ordinal)) return name;
            return "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Builds a command: each {n} in sql becomes the parameter @pn bound to args[n]. Without
        /// args the text is used as it is.
        /// </summary>
        public NpgsqlCommand CreateCommand(NpgsqlConnection connection, NpgsqlTransaction transaction, string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand();
            cmd.Connection = connection;
            cmd.Transaction = transaction;
            if (CommandTimeout > 0) cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = BindPlaceholders(cmd, sql, args, 0);
            return cmd;
        }

        /// <summary>
        /// Replaces {n} placeholders by parameters named @p(first+n) and adds them to cmd.
        /// </summary>
        public static string BindPlaceholders(NpgsqlCommand cmd, string sql, object[] args, int first)
        {
            if (sql != null && sql.IndexOf("{#", StringComparison.Ordinal) >= 0)
            {
                // Values of a filter passed on as text (SQLFilterBuilder.ToString) are parameters too.
                sql = Csla.WORMapper.FilterValues.TokenPattern.Replace(sql, m =>
                {
                    object value;
                    if (!Csla.WORMapper.FilterValues.TryGet(long.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), out value))
                        throw new InvalidOperationException("The filter value " + m.Value + " is no longer known.");
                    string pname = "t" + m.Groups[1].Value;
                    if (!cmd.Parameters.Contains(pname))
                        cmd.Parameters.Add(MakeParameter(pname, value));
                    return "@" + pname;
                });
            }
            if (args == null || args.Length == 0 || sql == null) return sql;
            HashSet<int> added = new HashSet<int>();
            string text = _placeholder.Replace(sql, m =>
            {
                int n = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                if (n >= args.Length) return m.Value;
                string pname = "p" + (first + n).ToString(CultureInfo.InvariantCulture);
                if (added.Add(n))
                    cmd.Parameters.Add(MakeParameter(pname, args[n]));
                return "@" + pname;
            });
            return text;
        }

        public static NpgsqlParameter MakeParameter(string name, object value)
        {
            NpgsqlParameter p = new NpgsqlParameter();
            p.ParameterName = name;
            value = ToDbValue(value);
            p.Value = value;
            // A whole number given as text (a key or job id read from a form) goes untyped, so
            // that PostgreSQL takes it as the type of the column it is compared with, as SQL
            // Server converts it; other text goes as varchar.
            if (value is string) p.NpgsqlDbType = IsWholeNumberText((string)value) ? NpgsqlDbType.Unknown : NpgsqlDbType.Varchar;
            else if (value is DateTime) p.NpgsqlDbType = NpgsqlDbType.Timestamp;
            return p;
        }

        private static bool IsWholeNumberText(string text)
        {
            if (text.Length == 0 || text.Length > 18) return false;
            for (int i = 0; i < text.Length; i++)
            {
                if (!(char.IsDigit(text[i]) && text[i] < 128) && !(i == 0 && text[i] == '-' && text.Length > 1)) return false;
            }
            return true;
        }

        /// <summary>Value as it goes into a parameter: null to DBNull, enums to numbers, ...</summary>
        public static object ToDbValue(object value)
        {
            if (value == null) return DBNull.Value;
            Type t = value.GetType();
            if (t.IsEnum) return ToDbValue(Convert.ChangeType(value, Enum.GetUnderlyingType(t), CultureInfo.InvariantCulture));
            if (value is byte) return (short)(byte)value;
            if (value is sbyte) return (short)(sbyte)value;
            if (value is ushort) return (int)(ushort)value;
            if (value is uint) return (long)(uint)value;
            if (value is ulong) return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (value is char) return value.ToString();
            if (value is Guid) return value.ToString();
            return value;
        }

        /// <summary>Coerces a value to what a column of the given type accepts.</summary>
        public static object ToColumnValue(object value, DbColumnInfo column)
        {
            object v = ToDbValue(value);
            if (v == DBNull.Value || column == null) return v;
            if (column.IsBoolean && !(v is bool))
                return Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0;
            if (column.IsInteger && v is bool)
                v = (bool)v ? 1 : 0;
            if (column.IsText && !(v is string))
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            string text = v as string;
            if (text != null && !column.IsText)
            {
                // A key or value given as text (e.g. from a route) takes the column's type.
                string t = text.Trim();
                switch (column.DataType)
                {
                    case "smallint": { short n; if (short.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n; break; }
                    case "integer": { int n; if (int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n; break; }
                    case "bigint": { long n; if (long.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n; break; }
                    case "numeric": { decimal n; if (decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out n)) return n; break; }
                    case "double precision":
                    case "real": { double n; if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out n)) return n; break; }
                    case "boolean": return t == "1" || string.Equals(t, "true", StringComparison.OrdinalIgnoreCase);
                    case "timestamp without time zone":
                    case "date": { DateTime d; if (DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d; break; }
                }
                return v;
            }
            if (column.IsInteger && !(v is string) && !(v is byte[]))
            {
                switch (column.DataType)
                {
                    case "smallint": return Convert.ToInt16(v, CultureInfo.InvariantCulture);
                    case "integer": return Convert.ToInt32(v, CultureInfo.InvariantCulture);
                    case "bigint": return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                }
            }
            if (column.DataType == "numeric" && (v is int || v is long || v is short || v is double || v is float))
                return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            if ((column.DataType == "double precision" || column.DataType == "real") && v is decimal)
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return v;
        }

        /// <summary>
        /// Converts a value read from the database to a member's type (Nullable of it allowed):
        /// numbers between numeric types, booleans to/from numbers, text to char, ...
        /// </summary>
        public static object ConvertValue(object value, Type target)
        {
            if (value == null || value == DBNull.Value) return null;
            if (target == null || target == typeof(object)) return value;
            Type t = Nullable.GetUnderlyingType(target) ?? target;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum)
                return Enum.ToObject(t, Convert.ChangeType(value is bool ? (object)((bool)value ? 1 : 0) : value, Enum.GetUnderlyingType(t), CultureInfo.InvariantCulture));
            if (t == typeof(bool))
            {
                if (value is string) return ((string)value).Trim() == "1" || string.Equals(((string)value).Trim(), "true", StringComparison.OrdinalIgnoreCase) || string.Equals(((string)value).Trim(), "Y", StringComparison.OrdinalIgnoreCase);
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            if (value is bool && t != typeof(string)) value = (bool)value ? 1 : 0;
            if (t == typeof(char))
            {
                string s = Convert.ToString(value, CultureInfo.InvariantCulture);
                return s.Length > 0 ? s[0] : '\0';
            }
            if (t == typeof(Guid)) return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (t == typeof(DateTime) && value is DateTimeOffset) return ((DateTimeOffset)value).DateTime;
            if (t == typeof(TimeSpan) && value is DateTime) return ((DateTime)value).TimeOfDay;
            if (t == typeof(string) && value is char[]) return new string((char[])value);
            if (value is IConvertible)
                return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            return value;
        }

        #endregion

        #region Catalog

        /// <summary>
        /// The columns of a table or view as the database's catalog describes them, by name
        /// (without regard to case). Cached per ObjectSpace; an unknown table gives an empty set.
        /// </summary>
        public Dictionary<string, DbColumnInfo> GetColumns(string table)
        {
            if (table == null) return new Dictionary<string, DbColumnInfo>(StringComparer.OrdinalIgnoreCase);
            lock (_columns)
            {
                Dictionary<string, DbColumnInfo> r;
                if (_columns.TryGetValue(table, out r)) return r;
            }
            Dictionary<string, DbColumnInfo> cols = new Dictionary<string, DbColumnInfo>(StringComparer.OrdinalIgnoreCase);
            using (NpgsqlConnection c = OpenConnection())
            {
                ReadColumns(c, null, table, cols);
            }
            lock (_columns)
            {
                _columns[table] = cols;
            }
            return cols;
        }

        internal static void ReadColumns(NpgsqlConnection c, NpgsqlTransaction tx, string table, Dictionary<string, DbColumnInfo> cols)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT column_name, data_type, character_maximum_length, numeric_precision, numeric_scale, is_nullable, ordinal_position, column_default " +
                "FROM information_schema.columns WHERE table_name = @t AND table_schema = ANY (current_schemas(false)) ORDER BY ordinal_position", c, tx))
            {
                cmd.Parameters.Add(MakeParameter("t", table.ToLowerInvariant()));
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        DbColumnInfo ci = new DbColumnInfo();
                        ci.Name = r.GetString(0);
                        ci.DataType = r.GetString(1);
                        ci.MaxLength = r.IsDBNull(2) ? 0 : Convert.ToInt32(r.GetValue(2), CultureInfo.InvariantCulture);
                        ci.Precision = r.IsDBNull(3) ? 0 : Convert.ToInt32(r.GetValue(3), CultureInfo.InvariantCulture);
                        ci.Scale = r.IsDBNull(4) ? 0 : Convert.ToInt32(r.GetValue(4), CultureInfo.InvariantCulture);
                        ci.IsNullable = r.GetString(5) == "YES";
                        ci.Ordinal = Convert.ToInt32(r.GetValue(6), CultureInfo.InvariantCulture);
                        ci.Default = r.IsDBNull(7) ? null : r.GetString(7);
                        if (!cols.ContainsKey(ci.Name)) cols[ci.Name] = ci;
                    }
                }
            }
        }

        /// <summary>Forgets the cached catalog facts (after the schema changed).</summary>
        public void ClearCatalogCache()
        {
            lock (_columns) _columns.Clear();
        }

        public DbColumnInfo GetColumn(string table, string column)
        {
            DbColumnInfo ci;
            return column != null && GetColumns(table).TryGetValue(column, out ci) ? ci : null;
        }

        #endregion

        #region Entity persistence

        public EntityMap GetEntityMap(Type type)
        {
            EntityMap m = _mappings.Find(type);
            if (m == null)
                throw new InvalidOperationException(string.Format("WelsaZa: no mapping for type '{0}'.", type == null ? "(null)" : type.FullName));
            return m;
        }

        /// <summary>
        /// The mapped fields whose columns the table has (all of them when the catalog does not
        /// know the table): a mapping may name columns that a smaller schema leaves out.
        /// </summary>
        public IList<FieldMap> StoredFields(EntityMap map)
        {
            Dictionary<string, DbColumnInfo> cols = GetColumns(map.Table);
            if (cols.Count == 0) return map.Fields;
            List<FieldMap> r = new List<FieldMap>(map.Fields.Count);
            foreach (FieldMap f in map.Fields)
                if (cols.ContainsKey(f.Column)) r.Add(f);
            return r;
        }

        /// <summary>The column list "t"."a", "t"."b", ... of an entity's SELECT.</summary>
        private static string SelectList(EntityMap map, IList<FieldMap> fields)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FieldMap f in fields)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(SqlName(map.Table)).Append('.').Append(SqlName(f.Column));
            }
            return sb.ToString();
        }

        /// <summary>
        /// SELECT of an entity's mapped columns with an optional filter (WHERE text with {n}
        /// placeholders), sort (ORDER BY text), row limit and offset. Each row comes back as
        /// member name to raw database value.
        /// </summary>
        public List<Dictionary<string, object>> Select(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map,
            string filter, string sort, object[] args, int top, int skip)
        {
            IList<FieldMap> fields = StoredFields(map);
            StringBuilder sql = new StringBuilder("SELECT ");
            sql.Append(SelectList(map, fields)).Append(" FROM ").Append(SqlName(map.Table));
            if (!string.IsNullOrEmpty(filter) && filter.Trim().Length > 0) sql.Append(" WHERE ").Append(filter);
            if (!string.IsNullOrEmpty(sort) && sort.Trim().Length > 0) sql.Append(" ORDER BY ").Append(sort);
            if (top > 0) sql.Append(" LIMIT ").Append(top.ToString(CultureInfo.InvariantCulture));
            if (skip > 0) sql.Append(" OFFSET ").Append(skip.ToString(CultureInfo.InvariantCulture));
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (NpgsqlCommand cmd = CreateCommand(c, tx, sql.ToString(), args))
            using (NpgsqlDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    Dictionary<string, object> row = new Dictionary<string, object>(fields.Count, StringComparer.Ordinal);
                    for (int i = 0; i < fields.Count; i++)
                        row[fields[i].Member] = r.IsDBNull(i) ? null : r.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>SELECT aggregate(expression) FROM table WHERE filter.</summary>
        public object Aggregate(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map, string expression, string filter, object[] args)
        {
            string sql = "SELECT " + expression + " FROM " + SqlName(map.Table);
            if (!string.IsNullOrEmpty(filter) && filter.Trim().Length > 0) sql += " WHERE " + filter;
            using (NpgsqlCommand cmd = CreateCommand(c, tx, sql, args))
            {
                object o = cmd.ExecuteScalar();
                return o == DBNull.Value ? null : o;
            }
        }

        /// <summary>
        /// INSERT of all mapped members of obj. For keyType="auto" the key column is left to the
        /// database and its new value is stored back into the key member; the key is returned.
        /// </summary>
        public object Insert(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map, IObjectHelper obj)
        {
            Dictionary<string, DbColumnInfo> cols = GetColumns(map.Table);
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (FieldMap f in StoredFields(map))
            {
                if (map.AutoKey && f.Member == map.KeyMember) continue;
                DbColumnInfo ci;
                cols.TryGetValue(f.Column, out ci);
                object v = obj[f.Member];
                // A null for a column with a default leaves the default to the database.
                if (v == null && ci != null && ci.Default != null) continue;
                names.Add(SqlName(f.Column));
                values.Add(ToColumnValue(v, ci));
            }
            StringBuilder sql = new StringBuilder("INSERT INTO ").Append(SqlName(map.Table));
            if (names.Count == 0) sql.Append(" DEFAULT VALUES");
            else
            {
                sql.Append(" (").Append(string.Join(", ", names.ToArray())).Append(") VALUES (");
                for (int i = 0; i < names.Count; i++)
                {
                    if (i > 0) sql.Append(", ");
                    sql.Append("{").Append(i.ToString(CultureInfo.InvariantCulture)).Append("}");
                }
                sql.Append(")");
            }
            if (map.AutoKey && map.KeyField != null)
                sql.Append(" RETURNING ").Append(SqlName(map.KeyColumn));
            using (NpgsqlCommand cmd = CreateCommand(c, tx, sql.ToString(), values.ToArray()))
            {
                try
                {
                    if (map.AutoKey && map.KeyField != null)
                    {
                        object key = cmd.ExecuteScalar();
                        return key == DBNull.Value ? null : key;
                    }
                    cmd.ExecuteNonQuery();
                }
                catch (NpgsqlException e)
                {
                    throw new PersistenceException(string.Format("Insert into {0} failed: {1}", map.Table, e.Message), e);
                }
                return map.KeyMember == null ? null : obj[map.KeyMember];
            }
        }

        /// <summary>
        /// UPDATE of the given members (all mapped members when null) of the row whose key is
        /// keyValue (the key as stored, which differs from the member's value after a rename).
        /// Returns the number of rows changed.
        /// </summary>
        public int Update(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map, IObjectHelper obj, ICollection<string> members, object keyValue)
        {
            return Update(c, tx, map, obj, members, keyValue, null);
        }

        /// <summary>
        /// As Update; originals (member to value as read) let delta members be written relative
        /// to the stored value (see DeltaType): col = col + (new - original).
        /// </summary>
        public int Update(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map, IObjectHelper obj, ICollection<string> members, object keyValue, IDictionary<string, object> originals)
        {
            if (map.KeyField == null) throw new InvalidOperationException("WelsaZa: " + map.TypeName + " has no key to update by.");
            Dictionary<string, DbColumnInfo> cols = GetColumns(map.Table);
            StringBuilder sql = new StringBuilder("UPDATE ").Append(SqlName(map.Table)).Append(" SET ");
            List<object> values = new List<object>();
            foreach (FieldMap f in StoredFields(map))
            {
                if (members != null && !members.Contains(f.Member)) continue;
                if (map.AutoKey && f.Member == map.KeyMember) continue;
                DbColumnInfo ci;
                cols.TryGetValue(f.Column, out ci);
                if (values.Count > 0) sql.Append(", ");
                object current = obj[f.Member];
                object original;
                if (f.IsDelta && originals != null && originals.TryGetValue(f.Member, out original)
                    && IsNumber(current) && (original == null ? f.Delta.Value == DeltaType.RelativeToNull : IsNumber(original)))
                {
                    // The column moves by what changed here, so changes made meanwhile by others stay.
                    decimal delta = Convert.ToDecimal(current, CultureInfo.InvariantCulture)
                        - (original == null ? 0m : Convert.ToDecimal(original, CultureInfo.InvariantCulture));
                    string col = SqlName(f.Column);
                    if (f.Delta.Value == DeltaType.RelativeToNull) col = "COALESCE(" + col + ", 0)";
                    sql.Append(SqlName(f.Column)).Append(" = ").Append(col).Append(" + {").Append(values.Count.ToString(CultureInfo.InvariantCulture)).Append("}");
                    values.Add(ToColumnValue(delta, ci));
                    continue;
                }
                sql.Append(SqlName(f.Column)).Append(" = {").Append(values.Count.ToString(CultureInfo.InvariantCulture)).Append("}");
                values.Add(ToColumnValue(current, ci));
            }
            if (values.Count == 0) return 0;
            DbColumnInfo kci;
            cols.TryGetValue(map.KeyColumn, out kci);
            sql.Append(" WHERE ").Append(SqlName(map.KeyColumn)).Append(" = {").Append(values.Count.ToString(CultureInfo.InvariantCulture)).Append("}");
            values.Add(ToColumnValue(keyValue, kci));
            using (NpgsqlCommand cmd = CreateCommand(c, tx, sql.ToString(), values.ToArray()))
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (NpgsqlException e)
                {
                    throw new PersistenceException(string.Format("Update of {0} failed: {1}", map.Table, e.Message), e);
                }
            }
        }

        private static bool IsNumber(object v)
        {
            return v is decimal || v is int || v is long || v is short || v is byte || v is double || v is float || v is sbyte || v is ushort || v is uint;
        }

        /// <summary>DELETE of the row with the given key; returns the rows deleted.</summary>
        public int Delete(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map, object keyValue)
        {
            if (map.KeyField == null) throw new InvalidOperationException("WelsaZa: " + map.TypeName + " has no key to delete by.");
            DbColumnInfo kci = GetColumn(map.Table, map.KeyColumn);
            string sql = "DELETE FROM " + SqlName(map.Table) + " WHERE " + SqlName(map.KeyColumn) + " = {0}";
            using (NpgsqlCommand cmd = CreateCommand(c, tx, sql, new object[] { ToColumnValue(keyValue, kci) }))
            {
                try { return cmd.ExecuteNonQuery(); }
                catch (NpgsqlException e)
                {
                    throw new PersistenceException(string.Format("Delete from {0} failed: {1}", map.Table, e.Message), e);
                }
            }
        }

        /// <summary>DELETE FROM table WHERE filter; returns the rows deleted.</summary>
        public int DeleteWhere(NpgsqlConnection c, NpgsqlTransaction tx, EntityMap map, string filter, object[] args)
        {
            string sql = "DELETE FROM " + SqlName(map.Table);
            if (!string.IsNullOrEmpty(filter) && filter.Trim().Length > 0) sql += " WHERE " + filter;
            using (NpgsqlCommand cmd = CreateCommand(c, tx, sql, args))
                return cmd.ExecuteNonQuery();
        }

        #endregion
    }
}
