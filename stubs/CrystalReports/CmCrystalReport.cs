// Stand-in for the Crystal Reports engine behind ValviVik.Crystal.Interface (one report, ICmCrystal).
// There are no .rpt files: the report records what the caller asks of it (file, formulas,
// selection formula, sort fields, cleared groups, table locations, log-on, printer) and on
// Export, print or view writes that request out, followed by the rows of the report's main table
// (the first table its selection formula, sort fields or table locations name) read from
// PostgreSQL on 127.0.0.1 (see ReportRows). HTML for the Html/Htm4 formats, plain text otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using ValviVik.Crystal.Interface;

namespace ValviVik.Crystal.StandIn
{
    public class CmCrystalReport : ICmCrystal
    {
        /// <summary>First line of every output; a file opened that starts with it is saved data.</summary>
        internal const string Marker = "Report stand-in output (CMCrystalStandIn)";

        private static readonly Regex FieldReference = new Regex(@"\{@?([A-Za-z_][A-Za-z0-9_]*)\.([A-Za-z_][A-Za-z0-9_]*)\}");

        private string _rptName = string.Empty;
        private string _friendlyName = string.Empty;
        private string _savedText;
        private readonly List<string> _formulaNames = new List<string>();
        private readonly Dictionary<string, string> _formulas = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string _selection = string.Empty;
        private readonly SortedDictionary<int, SortField> _sortFields = new SortedDictionary<int, SortField>();
        private string[] _clearedGroups;
        private readonly List<string> _locationNames = new List<string>();
        private readonly Dictionary<string, string> _locations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private LogOn _logOn;
        private string _printer = string.Empty;

        internal class SortField
        {
            public string Field;
            public RSort Direction;
            public string Label;
        }

        internal class LogOn
        {
            public string Server;
            public string Database;
            public string UserName;
            public string Password;
            public string Provider;
        }

        public bool RFIDReport { get; set; }

        public void SetRptName(string fileName)
        {
            _rptName = fileName ?? string.Empty;
        }

        public string GetRptName()
        {
            return _rptName;
        }

        public void SetRptFriendlyName(string name)
        {
            _friendlyName = name ?? string.Empty;
        }

        public string GetRptFriendlyName()
        {
            return _friendlyName;
        }

        /// <summary>
        /// Opens the report file. A file this stand-in wrote (an exported report) is saved data,
        /// read now; a report file that is not there is a report known by name only.
        /// </summary>
        public void Open()
        {
            // Crystal Reports fails to load a report file that is missing, and it loads any .rpt
            // it finds. Here, a missing file, or an existing file that does not begin with Marker,
            // leaves the report empty and raises no error.
            _savedText = null;
            if (!string.IsNullOrEmpty(_rptName) && File.Exists(_rptName))
            {
                string text = File.ReadAllText(_rptName, Encoding.UTF8);
                if (text.StartsWith(Marker, StringComparison.Ordinal) || text.StartsWith("<!-- " + Marker, StringComparison.Ordinal))
                    _savedText = text;
            }
        }

        /// <summary>No report file declares parameters.</summary>
        public int GetNParams()
        {
            // In this stub the count is always 0, whereas a Crystal Reports file can declare
            // parameter fields that the engine counts.
            return 0;
        }

        public bool SavedData()
        {
            return _savedText != null;
        }

        public void SetFormula(string name, string text)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            if (!_formulas.ContainsKey(name)) _formulaNames.Add(name);
            _formulas[name] = text ?? string.Empty;
        }

        /// <summary>Sets a formula to a string constant (quoted as a report formula string).</summary>
        public void SetStringFormula(string name, string value)
        {
            SetFormula(name, "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"");
        }

        /// <summary>The formula's text, or empty when the report has no such formula.</summary>
        public string GetFormula(string name)
        {
            string text;
            return name != null && _formulas.TryGetValue(name, out text) ? text : string.Empty;
        }

        public List<string> GetFormulaNames()
        {
            // The list holds only names set through SetFormula, in the order they were first set.
            // Crystal Reports would also list the formula fields defined in the report file, which
            // this stub never reads.
            return new List<string>(_formulaNames);
        }

        public void SetSelectionFormula(string formula)
        {
            _selection = formula ?? string.Empty;
        }

        public string GetSelectionFormula()
        {
            return _selection;
        }

        public void SetNthSortField(int n, string field, RSort direction, string label)
        {
            _sortFields[n] = new SortField { Field = (field ?? string.Empty).Trim('{', '}'), Direction = direction, Label = label };
        }

        public void ClearGroups(string[] groupFields)
        {
            _clearedGroups = groupFields;
        }

        /// <summary>Tables the report names so far: in its selection, sort fields, formulas and table locations.</summary>
        public List<string> GetTableNames()
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, string> field in ReferencedFields())
                if (names.FindIndex(n => string.Equals(n, field.Key, StringComparison.OrdinalIgnoreCase)) < 0)
                    names.Add(field.Key);
            foreach (string name in _locationNames)
                if (names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) < 0)
                    names.Add(name);
            return names;
        }

        /// <summary>
        /// "TABLE.FIELD" of every field of the tables named: their columns in the database once
        /// logged on, else the fields the report names.
        /// </summary>
        public List<string> GetTableAndFieldNames()
        {
            List<string> names = new List<string>();
            foreach (string table in GetTableNames())
            {
                List<string> columns = _logOn == null ? null : ReportRows.ColumnNames(_logOn, TableLocation(table));
                if (columns != null && columns.Count > 0)
                {
                    foreach (string column in columns)
                        names.Add(table + "." + column.ToUpperInvariant());
                }
                else
                {
                    foreach (KeyValuePair<string, string> field in ReferencedFields())
                    {
                        string name = field.Key + "." + field.Value;
                        if (string.Equals(field.Key, table, StringComparison.OrdinalIgnoreCase) && !names.Contains(name))
                            names.Add(name);
                    }
                }
            }
            return names;
        }

        public void SetTableLocation(string table, string location)
        {
            if (string.IsNullOrEmpty(table)) throw new ArgumentNullException("table");
            if (!_locations.ContainsKey(table)) _locationNames.Add(table);
            _locations[table] = location ?? string.Empty;
        }

        /// <summary>Records the log-on; rows are read with it when the report is written out.</summary>
        public bool SetLogOnInfo(string server, string database, string userName, string password, string provider)
        {
            _logOn = new LogOn { Server = server, Database = database, UserName = userName, Password = password, Provider = provider };
            return true;
        }

        public void Export(CmExportFormat format, string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
            // Crystal Reports renders the report layout into the chosen format. This stub instead
            // writes the recorded request and the raw rows of the main table: HTML for Html and
            // Htm4, and text for every other format. A saved file read by Open is written back
            // unchanged.
            string text = _savedText ?? Render(format, string.Format("export as {0} to {1}", format, fileName));
            File.WriteAllText(fileName, text, new UTF8Encoding(false));
        }

        public void SetPrinter(string driverName, string printerName, string portName)
        {
            _printer = string.Join(" ", new[] { printerName, driverName, portName }).Trim();
        }

        /// <summary>There is no printer: writes the report to a file in the output folder.</summary>
        public void PrintToPrinter(int copies, bool collate, int startPage, int endPage)
        {
            // Copies, collation and page range are only written into the text and are not acted
            // on. The output is a single file whatever pages are asked for.
            string printer = string.IsNullOrEmpty(_printer) ? "default printer" : _printer;
            string what = string.Format("print to {0}, {1} copies{2}, pages {3}-{4}", printer, copies,
                collate ? " collated" : string.Empty, startPage, endPage);
            string file = CmCrystalFactory.OutputFile(string.IsNullOrEmpty(_friendlyName) ? _rptName : _friendlyName, "print");
            File.WriteAllText(file, _savedText ?? Render(CmExportFormat.Txt, what + ", written to " + file), new UTF8Encoding(false));
        }

        public void Dispose()
        {
            _savedText = null;
        }

        /// <summary>The table a report table stands for (its location if set).</summary>
        private string TableLocation(string table)
        {
            string location;
            return _locations.TryGetValue(table, out location) && !string.IsNullOrEmpty(location) ? location : table;
        }

        /// <summary>(table, field) pairs named: selection first, then sort fields, then formulas.</summary>
        private IEnumerable<KeyValuePair<string, string>> ReferencedFields()
        {
            List<string> texts = new List<string> { _selection };
            foreach (SortField s in _sortFields.Values) texts.Add("{" + s.Field + "}");
            foreach (string name in _formulaNames) texts.Add(_formulas[name]);
            foreach (string text in texts)
                foreach (Match m in FieldReference.Matches(text ?? string.Empty))
                    yield return new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value);
        }

        /// <summary>The main table: the first the selection, sort fields or table locations name, else the formulas.</summary>
        private string MainTable()
        {
            foreach (Match m in FieldReference.Matches(_selection)) return m.Groups[1].Value;
            foreach (SortField s in _sortFields.Values)
                foreach (Match m in FieldReference.Matches("{" + s.Field + "}")) return m.Groups[1].Value;
            if (_locationNames.Count > 0) return _locationNames[0];
            foreach (KeyValuePair<string, string> field in ReferencedFields()) return field.Key;
            return null;
        }

        private string Render(CmExportFormat format, string output)
        {
            List<KeyValuePair<string, string>> request = new List<KeyValuePair<string, string>>();
            request.Add(new KeyValuePair<string, string>("Report", _rptName));
            if (!string.IsNullOrEmpty(_friendlyName)) request.Add(new KeyValuePair<string, string>("Friendly name", _friendlyName));
            request.Add(new KeyValuePair<string, string>("Output", output));
            request.Add(new KeyValuePair<string, string>("RFID report", RFIDReport.ToString()));
            if (_logOn != null)
                request.Add(new KeyValuePair<string, string>("Log-on", string.Format(
                    "server {0}, database {1}, user {2}, provider {3} (password not written)",
                    _logOn.Server, _logOn.Database, _logOn.UserName, _logOn.Provider)));
            foreach (string table in _locationNames)
                request.Add(new KeyValuePair<string, string>("Table location " + table, _locations[table]));
            foreach (string name in _formulaNames)
                request.Add(new KeyValuePair<string, string>("Formula " + name, _formulas[name]));
            request.Add(new KeyValuePair<string, string>("Selection formula", _selection));
            foreach (KeyValuePair<int, SortField> s in _sortFields)
                request.Add(new KeyValuePair<string, string>("Sort field " + s.Key,
                    string.Format("{0} {1} ({2})", s.Value.Field, s.Value.Direction, s.Value.Label)));
            if (_clearedGroups != null)
                request.Add(new KeyValuePair<string, string>("Groups cleared", string.Join(", ", _clearedGroups)));

            string main = MainTable();
            ReportRows rows = null;
            string rowsNote;
            if (main == null)
                rowsNote = "No rows: the report names no table.";
            else if (_logOn == null)
                rowsNote = string.Format("No rows of {0}: no database log-on.", main);
            else
            {
                List<SortField> sorts = new List<SortField>(_sortFields.Values);
                rows = ReportRows.Read(_logOn, main, TableLocation(main), _selection, sorts);
                rowsNote = rows.Note;
            }

            bool html = format == CmExportFormat.Html || format == CmExportFormat.Htm4;
            StringBuilder sb = new StringBuilder();
            if (html)
            {
                sb.AppendLine("<!-- " + Marker + " -->");
                sb.AppendLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(_rptName) + "</title></head><body>");
                sb.AppendLine("<table class=\"request\">");
                foreach (KeyValuePair<string, string> item in request)
                    sb.AppendFormat("<tr><th>{0}</th><td>{1}</td></tr>", WebUtility.HtmlEncode(item.Key), WebUtility.HtmlEncode(item.Value)).AppendLine();
                sb.AppendLine("</table>");
                sb.AppendLine("<p>" + WebUtility.HtmlEncode(rowsNote) + "</p>");
                if (rows != null && rows.Columns.Count > 0)
                {
                    sb.AppendLine("<table class=\"rows\">");
                    sb.Append("<tr>");
                    foreach (string c in rows.Columns) sb.Append("<th>" + WebUtility.HtmlEncode(c) + "</th>");
                    sb.AppendLine("</tr>");
                    foreach (string[] row in rows.Rows)
                    {
                        sb.Append("<tr>");
                        foreach (string v in row) sb.Append("<td>" + WebUtility.HtmlEncode(v) + "</td>");
                        sb.AppendLine("</tr>");
                    }
                    sb.AppendLine("</table>");
                }
                sb.AppendLine("</body></html>");
            }
            else
            {
                sb.AppendLine(Marker + ": the report engine is not present; this is the report request and its rows.");
                foreach (KeyValuePair<string, string> item in request)
                    sb.AppendLine(item.Key + ": " + item.Value);
                sb.AppendLine(rowsNote);
                if (rows != null && rows.Columns.Count > 0)
                {
                    bool csv = format == CmExportFormat.Csv;
                    sb.AppendLine(JoinRow(rows.Columns.ToArray(), csv));
                    foreach (string[] row in rows.Rows)
                        sb.AppendLine(JoinRow(row, csv));
                }
            }
            return sb.ToString();
        }

        private static string JoinRow(string[] values, bool csv)
        {
            if (!csv)
            {
                string[] plain = new string[values.Length];
                for (int i = 0; i < values.Length; i++)
                    plain[i] = values[i].Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
                return string.Join("\t", plain);
            }
            string[] quoted = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                quoted[i] = "\"" + values[i].Replace("\"", "\"\"") + "\"";
            return string.Join(",", quoted);
        }
    }
}
