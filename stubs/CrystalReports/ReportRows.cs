// Stand-in for the Crystal Reports engine behind ValviVik.Crystal.Interface: reads a report's rows.
// A plain SELECT over the report's main table in PostgreSQL on 127.0.0.1 (database and user from
// the report's log-on). Of the selection formula, the top-level AND terms of the form
// {TABLE.FIELD} op constant (=, <>, <, <=, >, >=; a string, a number or Date(y,m,d)/DateTime(...))
// on the main table are applied, with the constants as parameters; the other terms are named in
// the output as not applied. Sort fields of the main table order the rows. Password and
// fingerprint columns are not written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using ValviVik.Crystal.Interface;

namespace ValviVik.Crystal.StandIn
{
    internal class ReportRows
    {
        private static readonly Regex SimpleTerm = new Regex(
            @"^\{([A-Za-z_][A-Za-z0-9_]*)\.([A-Za-z_][A-Za-z0-9_]*)\}\s*(=|<>|<=|>=|<|>)\s*" +
            @"(?:'([^']*)'|""([^""]*)""|(-?\d+(?:\.\d+)?)|Date(?:Time)?\s*\(\s*(\d+(?:\s*,\s*\d+){2,5})\s*\))$",
            RegexOptions.IgnoreCase);

        public List<string> Columns = new List<string>();
        public List<string[]> Rows = new List<string[]>();
        public string Note;

        private class Column
        {
            public string Name;
            public string Type;
        }

        private static NpgsqlConnection Connect(CmCrystalReport.LogOn logOn)
        {
            string server = (logOn.Server ?? string.Empty).Trim();
            if (server.Length > 0 && server != "127.0.0.1" && !string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The report's database server must be 127.0.0.1, not " + server);
            NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
            b.Host = "127.0.0.1";
            b.Database = logOn.Database;
            b.Username = logOn.UserName;
            b.Password = logOn.Password;
            NpgsqlConnection cn = new NpgsqlConnection(b.ConnectionString);
            cn.Open();
            return cn;
        }

        /// <summary>The table's name as stored and its columns, or null when there is no such table or view.</summary>
        private static List<Column> ReadColumns(NpgsqlConnection cn, string table, out string schema, out string name)
        {
            schema = name = null;
            List<Column> columns = new List<Column>();
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT table_schema, table_name, column_name, data_type FROM information_schema.columns " +
                "WHERE lower(table_name) = lower(@table) AND table_schema = ANY (current_schemas(false)) " +
                "ORDER BY array_position(current_schemas(false), table_schema::name), ordinal_position", cn))
            {
                cmd.Parameters.AddWithValue("table", table);
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        if (schema == null) { schema = r.GetString(0); name = r.GetString(1); }
                        if (r.GetString(0) != schema || r.GetString(1) != name) continue;
                        columns.Add(new Column { Name = r.GetString(2), Type = r.GetString(3) });
                    }
                }
            }
            return schema == null ? null : columns;
        }

        public static List<string> ColumnNames(CmCrystalReport.LogOn logOn, string table)
        {
            List<string> names = new List<string>();
            using (NpgsqlConnection cn = Connect(logOn))
            {
                string schema, name;
                List<Column> columns = ReadColumns(cn, table, out schema, out name);
                if (columns != null)
                    foreach (Column c in columns) names.Add(c.Name);
            }
            return names;
        }

        public static ReportRows Read(CmCrystalReport.LogOn logOn, string reportTable, string table,
            string selection, List<CmCrystalReport.SortField> sorts)
        {
            ReportRows result = new ReportRows();
            using (NpgsqlConnection cn = Connect(logOn))
            {
                string schema, name;
                List<Column> columns = ReadColumns(cn, table, out schema, out name);
                if (columns == null)
                {
                    result.Note = string.Format("No rows: table {0} is not in database {1}.", table, logOn.Database);
                    return result;
                }
                using (NpgsqlCommand cmd = new NpgsqlCommand())
                {
                    cmd.Connection = cn;
                    List<string> shown = new List<string>();
                    List<string> withheld = new List<string>();
                    foreach (Column c in columns)
                    {
                        string lower = c.Name.ToLowerInvariant();
                        if (lower.Contains("password") || lower.Contains("fingerprint")) withheld.Add(c.Name);
                        else shown.Add(Quote(c.Name));
                    }
                    StringBuilder sql = new StringBuilder("SELECT " + string.Join(", ", shown) + " FROM " + Quote(schema) + "." + Quote(name));
                    List<string> applied = new List<string>();
                    List<string> notApplied = new List<string>();
                    foreach (string term in Conjuncts(selection))
                    {
                        string condition = Condition(term, reportTable, columns, cmd);
                        // Crystal Reports filters on the whole selection formula. A term that
                        // lands here is only named in the note, so the rows can include records
                        // that the real report would leave out.
                        if (condition == null) notApplied.Add(term);
                        else
                        {
                            sql.Append(applied.Count == 0 ? " WHERE " : " AND ").Append(condition);
                            applied.Add(term);
                        }
                    }
                    List<string> order = new List<string>();
                    foreach (CmCrystalReport.SortField s in sorts)
                    {
                        string[] parts = s.Field.Split('.');
                        if (s.Direction == RSort.None || parts.Length != 2 ||
                            !string.Equals(parts[0], reportTable, StringComparison.OrdinalIgnoreCase)) continue;
                        Column c = columns.Find(x => string.Equals(x.Name, parts[1], StringComparison.OrdinalIgnoreCase));
                        if (c != null) order.Add(Quote(c.Name) + (s.Direction == RSort.Descending ? " DESC" : " ASC"));
                    }
                    if (order.Count > 0) sql.Append(" ORDER BY ").Append(string.Join(", ", order));
                    cmd.CommandText = sql.ToString();
                    using (NpgsqlDataReader r = cmd.ExecuteReader())
                    {
                        for (int i = 0; i < r.FieldCount; i++) result.Columns.Add(r.GetName(i));
                        while (r.Read())
                        {
                            string[] row = new string[r.FieldCount];
                            for (int i = 0; i < r.FieldCount; i++)
                                row[i] = r.IsDBNull(i) ? string.Empty : Convert.ToString(r.GetValue(i), CultureInfo.CurrentCulture);
                            result.Rows.Add(row);
                        }
                    }
                    result.Note = string.Format("Rows of {0} ({1}): {2}", reportTable, result.Rows.Count, cmd.CommandText) +
                        (applied.Count > 0 ? "; selection applied: " + string.Join(" AND ", applied) : string.Empty) +
                        (notApplied.Count > 0 ? "; selection not applied to the rows: " + string.Join(" AND ", notApplied) : string.Empty) +
                        (withheld.Count > 0 ? "; columns not written (passwords, fingerprints): " + string.Join(", ", withheld) : string.Empty);
                }
            }
            return result;
        }

        private static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>The SQL condition of a simple term on the main table (constant as a parameter), or null.</summary>
        private static string Condition(string term, string reportTable, List<Column> columns, NpgsqlCommand cmd)
        {
            Match m = SimpleTerm.Match(term);
            if (!m.Success || !string.Equals(m.Groups[1].Value, reportTable, StringComparison.OrdinalIgnoreCase)) return null;
            Column c = columns.Find(x => string.Equals(x.Name, m.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
            if (c == null) return null;
            string op = m.Groups[3].Value;
            string parameter = "p" + cmd.Parameters.Count;
            string type = c.Type.ToLowerInvariant();
            bool numeric = type == "integer" || type == "smallint" || type == "bigint" || type == "numeric" ||
                type == "real" || type == "double precision" || type == "money";
            bool dated = type == "date" || type.StartsWith("timestamp");
            if (m.Groups[7].Success)
            {
                if (!dated) return null;
                string[] parts = m.Groups[7].Value.Split(',');
                int[] n = new int[6];
                for (int i = 0; i < parts.Length; i++) n[i] = int.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
                cmd.Parameters.AddWithValue(parameter, new DateTime(n[0], n[1], n[2], n[3], n[4], n[5]));
                return Quote(c.Name) + " " + op + " @" + parameter;
            }
            if (m.Groups[6].Success && numeric)
            {
                cmd.Parameters.AddWithValue(parameter, decimal.Parse(m.Groups[6].Value, CultureInfo.InvariantCulture));
                return Quote(c.Name) + " " + op + " @" + parameter;
            }
            string text = m.Groups[4].Success ? m.Groups[4].Value : m.Groups[5].Success ? m.Groups[5].Value : m.Groups[6].Value;
            cmd.Parameters.AddWithValue(parameter, text);
            return "CAST(" + Quote(c.Name) + " AS text) " + op + " @" + parameter;
        }

        /// <summary>The terms joined by AND at the top level of a formula, outer parentheses removed.</summary>
        private static List<string> Conjuncts(string formula)
        {
            List<string> terms = new List<string>();
            formula = Unwrap(formula ?? string.Empty);
            int depth = 0, start = 0;
            char quote = '\0';
            for (int i = 0; i < formula.Length; i++)
            {
                char ch = formula[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; continue; }
                if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == '(' || ch == '[' || ch == '{') depth++;
                else if (ch == ')' || ch == ']' || ch == '}') depth--;
                else if (depth == 0 && i + 5 <= formula.Length && char.IsWhiteSpace(ch) &&
                    string.Compare(formula, i + 1, "and", 0, 3, StringComparison.OrdinalIgnoreCase) == 0 &&
                    (i + 4 == formula.Length || char.IsWhiteSpace(formula[i + 4]) || formula[i + 4] == '('))
                {
                    AddTerm(terms, formula.Substring(start, i - start));
                    start = i + 4;
                    i += 3;
                }
            }
            AddTerm(terms, formula.Substring(start));
            return terms;
        }

        private static void AddTerm(List<string> terms, string term)
        {
            string unwrapped = Unwrap(term);
            if (unwrapped.Length == 0) return;
            if (unwrapped != term.Trim()) terms.AddRange(Conjuncts(unwrapped));
            else terms.Add(unwrapped);
        }

        /// <summary>The text without blanks around it and without parentheses that enclose all of it.</summary>
        private static string Unwrap(string text)
        {
            text = text.Trim();
            while (text.StartsWith("(") && text.EndsWith(")") && Encloses(text))
                text = text.Substring(1, text.Length - 2).Trim();
            return text;
        }

        private static bool Encloses(string text)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; continue; }
                if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == '(') depth++;
                else if (ch == ')' && --depth == 0 && i < text.Length - 1) return false;
            }
            return true;
        }
    }
}
