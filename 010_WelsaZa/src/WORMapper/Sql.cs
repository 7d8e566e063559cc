using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using WelsaZa;

namespace Csla.WORMapper
{
    /// <summary>
    /// Builds a WHERE text piece by piece. AppendFormat takes text with {0}, {1}, ... and
    /// values: the placeholders are renumbered after the ones already in the builder and the
    /// values kept in Parameters, so GetFilterString() and Parameters go together to the finders.
    /// </summary>
    [Serializable]
    public class SQLFilterBuilder
    {
        private static readonly Regex _placeholder = new Regex(@"\{(\d+)(:[^}]*)?\}");
        private readonly StringBuilder _text = new StringBuilder();
        private readonly List<object> _parameters = new List<object>();

        public SQLFilterBuilder()
        {
        }

        /// <summary>A builder holding a copy of other's text and parameters.</summary>
        public SQLFilterBuilder(SQLFilterBuilder other)
        {
            if (other != null)
                Append(other);
        }

        public SQLFilterBuilder(string format, params object[] args)
        {
            AppendFormat(format, args);
        }

        /// <summary>The filter text of the builder.</summary>
        public static explicit operator string(SQLFilterBuilder builder)
        {
            return builder == null ? null : builder.ToString();
        }

        /// <summary>A builder holding the filter text (no parameters).</summary>
        public static implicit operator SQLFilterBuilder(string filter)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();
            if (!string.IsNullOrEmpty(filter))
                builder._text.Append(filter);
            return builder;
        }

        public object[] Parameters
        {
            get { return _parameters.ToArray(); }
        }

        public int Length
        {
            get { return _text.Length; }
        }

        public char this[int index]
        {
            get { return _text[index]; }
        }

        public bool IsEmpty
        {
            get { return _text.ToString().Trim().Length == 0; }
        }

        /// <summary>Appends format with its {n} bound to args (text without args stays as it is).</summary>
        public SQLFilterBuilder AppendFormat(string format, params object[] args)
        {
            if (format == null) return this;
            if (args == null || args.Length == 0)
            {
                _text.Append(format);
                return this;
            }
            int first = _parameters.Count;
            _text.Append(_placeholder.Replace(format, m =>
            {
                int n = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                if (n >= args.Length) return m.Value;
                return "{" + (first + n).ToString(CultureInfo.InvariantCulture) + "}";
            }));
            _parameters.AddRange(args);
            return this;
        }

        public SQLFilterBuilder Append(string text)
        {
            _text.Append(text);
            return this;
        }

        public SQLFilterBuilder Append(char c)
        {
            _text.Append(c);
            return this;
        }

        public SQLFilterBuilder Append(object value)
        {
            _text.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            return this;
        }

        /// <summary>Appends another builder's text, its parameters renumbered after these.</summary>
        public SQLFilterBuilder Append(SQLFilterBuilder other)
        {
            if (other == null) return this;
            return AppendFormat(other.GetFilterString(), other.Parameters);
        }

        public SQLFilterBuilder AppendLine(string text)
        {
            _text.AppendLine(text);
            return this;
        }

        public SQLFilterBuilder AppendLine()
        {
            _text.AppendLine();
            return this;
        }

        /// <summary>
        /// Adds a condition: "(existing) conjunction condition" when there is text already,
        /// else just the condition. An empty condition adds nothing.
        /// </summary>
        public SQLFilterBuilder AppendWhereSQL(string conjunction, string condition, params object[] args)
        {
            if (string.IsNullOrEmpty(condition) || condition.Trim().Length == 0) return this;
            if (!IsEmpty)
            {
                _text.Insert(0, "(");
                _text.Append(") ").Append(conjunction).Append(' ');
            }
            return AppendFormat(condition, args);
        }

        public SQLFilterBuilder AppendWhereSQL(string conjunction, SQLFilterBuilder condition)
        {
            if (condition == null || condition.IsEmpty) return this;
            if (!IsEmpty)
            {
                _text.Insert(0, "(");
                _text.Append(") ").Append(conjunction).Append(' ');
            }
            _text.Append('(');
            Append(condition);
            _text.Append(')');
            return this;
        }

        public SQLFilterBuilder Insert(int index, string text)
        {
            _text.Insert(index, text);
            return this;
        }

        public SQLFilterBuilder Remove(int start, int length)
        {
            _text.Remove(start, length);
            return this;
        }

        public void Clear()
        {
            _text.Length = 0;
            _parameters.Clear();
        }

        public string GetFilterString()
        {
            return _text.ToString();
        }

        /// <summary>
        /// The filter as one text that still carries its values as parameters: each {n} becomes a
        /// token of its value ({#id}, FilterValues), which the command running the text binds as
        /// a parameter. So callers that pass a builder on as a string keep its values.
        /// </summary>
        public override string ToString()
        {
            if (_parameters.Count == 0)
                return _text.ToString();
            return _placeholder.Replace(_text.ToString(), m =>
            {
                int n = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                return n < _parameters.Count ? FilterValues.Token(_parameters[n]) : m.Value;
            });
        }
    }

    /// <summary>
    /// Values of filters passed on as text (SQLFilterBuilder.ToString): the text holds a token
    /// {#id} for each value, and ObjectSpace.BindPlaceholders binds the value as a parameter. The
    /// newest tokens are kept (the oldest are dropped beyond KeepCount).
    /// </summary>
    internal static class FilterValues
    {
        private const int KeepCount = 100000;
        private static readonly Regex _token = new Regex(@"\{#(\d+)\}", RegexOptions.Compiled);
        private static readonly Dictionary<long, object> _values = new Dictionary<long, object>();
        private static long _last;

        public static Regex TokenPattern
        {
            get { return _token; }
        }

        public static string Token(object value)
        {
            long id;
            lock (_values)
            {
                id = ++_last;
                _values[id] = value;
                _values.Remove(id - KeepCount);
            }
            return "{#" + id.ToString(CultureInfo.InvariantCulture) + "}";
        }

        public static bool TryGet(long id, out object value)
        {
            lock (_values)
            {
                return _values.TryGetValue(id, out value);
            }
        }
    }

    /// <summary>A stored procedure (function) call with positional parameters.</summary>
    [Serializable]
    public class SelectProcedure
    {
        private class Parameter
        {
            public string Name;
            public object Value;
            public ParameterDirection Direction;
        }

        private readonly List<Parameter> _parameters = new List<Parameter>();

        public SelectProcedure(Type entityType, string procedureName)
        {
            EntityType = entityType;
            ProcedureName = procedureName;
        }

        public Type EntityType { get; private set; }
        public string ProcedureName { get; private set; }

        public int ParameterCount
        {
            get { return _parameters.Count; }
        }

        public void AddParameter(string name, object value, ParameterDirection direction)
        {
            _parameters.Add(new Parameter { Name = name, Value = value, Direction = direction });
        }

        public void AddAnonymousParameter(object value, ParameterDirection direction)
        {
            AddParameter(null, value, direction);
        }

        public object ParameterValue(int index)
        {
            object v = _parameters[index].Value;
            return v == DBNull.Value ? null : v;
        }

        public object ParameterValue(string name)
        {
            Parameter p = _parameters.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            return p == null || p.Value == DBNull.Value ? null : p.Value;
        }

        /// <summary>
        /// SELECT * FROM procedure(inputs...): the input (and input-output) values go in by
        /// position; output parameters take the first row's columns in order (by name first).
        /// </summary>
        internal void Execute(TransactionContext context)
        {
            List<object> inputs = new List<object>();
            StringBuilder call = new StringBuilder("SELECT * FROM ").Append(ProcedureName).Append("(");
            foreach (Parameter p in _parameters)
            {
                if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.ReturnValue) continue;
                if (p.Value is DataTable)
                    throw new NotSupportedException("Table-valued parameters are not supported: " + p.Name);
                if (inputs.Count > 0) call.Append(", ");
                call.Append("{").Append(inputs.Count.ToString(CultureInfo.InvariantCulture)).Append("}");
                inputs.Add(p.Value);
            }
            call.Append(")");
            context.Run((c, t) =>
            {
                using (NpgsqlCommand cmd = context.ObjectSpace.CreateCommand(c, t, call.ToString(), inputs.ToArray()))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        int col = 0;
                        foreach (Parameter p in _parameters)
                        {
                            if (p.Direction == ParameterDirection.Input) continue;
                            int ord = -1;
                            if (p.Name != null)
                            {
                                for (int i = 0; i < r.FieldCount; i++)
                                    if (string.Equals(r.GetName(i), p.Name, StringComparison.OrdinalIgnoreCase)) ord = i;
                            }
                            if (ord < 0) ord = col;
                            if (ord < r.FieldCount) p.Value = r.IsDBNull(ord) ? null : r.GetValue(ord);
                            col++;
                        }
                    }
                }
                return 0;
            });
        }
    }

    /// <summary>
    /// Runs one SQL text on a database key through the data portal (so it runs where the
    /// database is); R is the result, C the concrete command class.
    /// </summary>
    [Serializable]
    public abstract class SQLCommand<R, C> : Csla.CommandBase
        where C : SQLCommand<R, C>, new()
    {
        protected string _sql;
        protected string _databaseKey = Cfg.DefaultDatabaseKey;
        protected object[] _args;
        protected R _result;

        public R Result
        {
            get { return _result; }
        }

        public static R Execute(string sql)
        {
            return Execute(sql, Cfg.DefaultDatabaseKey, null);
        }

        public static R Execute(string sql, string databaseKey, object[] args)
        {
            C cmd = new C();
            cmd._sql = sql;
            cmd._databaseKey = string.IsNullOrEmpty(databaseKey) ? Cfg.DefaultDatabaseKey : databaseKey;
            cmd._args = args;
            cmd = Csla.DataPortal.Execute<C>(cmd);
            return cmd._result;
        }

        protected abstract R Run(TransactionContext context);

        protected override void DataPortal_Execute()
        {
            _result = Run(TransactionContext.GetTransactionContext(_databaseKey));
        }
    }

    /// <summary>A statement; the result is the number of rows it affected.</summary>
    [Serializable]
    public class SQLCommand : SQLCommand<int, SQLCommand>
    {
        protected override int Run(TransactionContext context)
        {
            return context.ExecuteCommand(_sql, _args);
        }
    }

    /// <summary>A query; the result is its rows.</summary>
    [Serializable]
    public class SQLCommandDataTable : SQLCommand<DataTable, SQLCommandDataTable>
    {
        protected override DataTable Run(TransactionContext context)
        {
            return context.ExecuteDataTable(_sql, _args);
        }
    }

    /// <summary>A query; the result is the first column of its first row.</summary>
    [Serializable]
    public class SQLCommandScalar : SQLCommand<object, SQLCommandScalar>
    {
        protected override object Run(TransactionContext context)
        {
            return context.ExecuteScalar(_sql, _args);
        }
    }

    /// <summary>Statement with {n} placeholders on a database key; returns rows affected.</summary>
    public static class SQLCommandParams
    {
        public static int Execute(string sql, string databaseKey, params object[] args)
        {
            return SQLCommand.Execute(sql, databaseKey, args);
        }
    }

    /// <summary>Query with {n} placeholders on a database key; returns its rows.</summary>
    public static class SQLCommandDataTableParams
    {
        public static DataTable Execute(string sql, string databaseKey, params object[] args)
        {
            return SQLCommandDataTable.Execute(sql, databaseKey, args);
        }
    }

    /// <summary>Query with {n} placeholders on the default database; returns the first value as text.</summary>
    public static class SQLCommandScalarStringParams
    {
        public static string Execute(string sql, params object[] args)
        {
            object o = SQLCommandScalar.Execute(sql, Cfg.DefaultDatabaseKey, args);
            return o == null ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Query with {n} placeholders; returns the first value as T (default(T) when none).</summary>
    public static class SQLCommandScalarParamsEx<T>
    {
        public static T ExecuteScalar(string sql, params object[] args)
        {
            return ExecuteScalarOn(Cfg.DefaultDatabaseKey, sql, args);
        }

        public static T ExecuteScalarOn(string databaseKey, string sql, params object[] args)
        {
            object o = SQLCommandScalar.Execute(sql, databaseKey, args);
            if (o == null) return default(T);
            return (T)ObjectSpace.ConvertValue(o, typeof(T));
        }
    }

    /// <summary>
    /// Next keys for entities whose keys are text made by the program (e.g. "1000", "A0012"). The
    /// next key of each name is kept in the table WORMAPPERKEYS of the schema (prireza.sql):
    /// keyname varchar(128) primary key, nextkey varchar(128).
    /// </summary>
    public static class KeyGenerator
    {
        private static readonly Regex _trailingDigits = new Regex(@"(\d+)(\D*)$");

        /// <summary>The key after key: its last run of digits counted up (width kept), or "1" added.</summary>
        public static string GenerateNextKeyValue(string key)
        {
            if (string.IsNullOrEmpty(key)) return "1";
            Match m = _trailingDigits.Match(key);
            if (!m.Success) return key + "1";
            string digits = m.Groups[1].Value;
            decimal n = decimal.Parse(digits, CultureInfo.InvariantCulture) + 1;
            string next = n.ToString(CultureInfo.InvariantCulture).PadLeft(digits.Length, '0');
            return key.Substring(0, m.Groups[1].Index) + next + m.Groups[2].Value;
        }

        public static string GetNextKey<T>()
        {
            return GetNextKey(typeof(T).Name, Cfg.GetDatabaseKey(typeof(T)));
        }

        public static string GetNextKey(string keyName)
        {
            return GetNextKey(keyName, Cfg.DefaultDatabaseKey);
        }

        /// <summary>Hands out the stored next key of keyName ("1" the first time) and stores the one after it.</summary>
        public static string GetNextKey(string keyName, string databaseKey)
        {
            string result = null;
            TransactionContext.ExecuteInTransaction(databaseKey, ctx =>
            {
                // The row is made first (once), so that two callers at once both wait on its lock.
                ctx.ExecuteCommand("INSERT INTO wormapperkeys (keyname, nextkey) VALUES ({0}, {1}) ON CONFLICT (keyname) DO NOTHING", keyName, "1");
                object cur = ctx.ExecuteScalar("SELECT nextkey FROM wormapperkeys WHERE keyname = {0} FOR UPDATE", keyName);
                result = cur == null ? "1" : cur.ToString();
                ctx.ExecuteCommand("UPDATE wormapperkeys SET nextkey = {1} WHERE keyname = {0}", keyName, GenerateNextKeyValue(result));
            });
            return result;
        }

        /// <summary>The stored next key of keyName ("1" when none), left as it is.</summary>
        public static string PeekNextKey(string keyName, string databaseKey)
        {
            TransactionContext ctx = TransactionContext.GetTransactionContext(databaseKey);
            object cur = ctx.ExecuteScalar("SELECT nextkey FROM wormapperkeys WHERE keyname = {0}", keyName);
            return cur == null ? "1" : cur.ToString();
        }

        /// <summary>After a key was used that the generator did not give: the next key follows it when it is higher.</summary>
        public static void SetNextKey<T>(string usedKey)
        {
            SetNextKey(typeof(T).Name, Cfg.GetDatabaseKey(typeof(T)), usedKey);
        }

        public static void SetNextKey(string keyName, string databaseKey, string usedKey)
        {
            if (string.IsNullOrEmpty(usedKey)) return;
            string next = GenerateNextKeyValue(usedKey);
            TransactionContext.ExecuteInTransaction(databaseKey, ctx =>
            {
                ctx.ExecuteCommand("INSERT INTO wormapperkeys (keyname, nextkey) VALUES ({0}, {1}) ON CONFLICT (keyname) DO NOTHING", keyName, next);
                object cur = ctx.ExecuteScalar("SELECT nextkey FROM wormapperkeys WHERE keyname = {0} FOR UPDATE", keyName);
                if (cur != null && CompareKeys(next, cur.ToString()) > 0)
                    ctx.ExecuteCommand("UPDATE wormapperkeys SET nextkey = {1} WHERE keyname = {0}", keyName, next);
            });
        }

        private static int CompareKeys(string a, string b)
        {
            decimal x, y;
            if (decimal.TryParse(a, NumberStyles.None, CultureInfo.InvariantCulture, out x)
                && decimal.TryParse(b, NumberStyles.None, CultureInfo.InvariantCulture, out y))
                return x.CompareTo(y);
            int byLength = a.Length.CompareTo(b.Length);
            return byLength != 0 ? byLength : string.CompareOrdinal(a, b);
        }

        /// <summary>Moves key on (GenerateNextKeyValue) while a T with that key exists; false if none was free.</summary>
        public static bool CollisionIncrementKey<T>(ref string key) where T : WORMapperBusinessBase<T>
        {
            for (int i = 0; i < 100000; i++)
            {
                if (!WORMapperBusinessBase<T>.Exists(key)) return true;
                key = GenerateNextKeyValue(key);
            }
            return false;
        }
    }
}
