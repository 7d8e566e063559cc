using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// The export manager of report and file exports: holds what the ranger hands the export
    /// engine for a report request (the request, the @1.. variables, the SQL filter of the
    /// selection), and the expansion of date/time tokens in export file names that the file
    /// processors use.
    /// An export rule file (.Rex) is read like the send and fetch rule files: "//" starts a
    /// comment, "&gt;&gt; file" names the file written (date/time tokens expanded; a name without
    /// a folder goes to the export folder), "Delimiter x" sets the column delimiter ("Tab" for a
    /// tab; "," if none), "Header" writes the column names first; every other line is the text of
    /// the SELECT run, in which @1..@10 are the export variables (as parameters) and @Filter the
    /// ranger's selection ("1=1" when it has none).
    /// </summary>
    public partial class ExportManager
    {
        private const int VariableCount = 10;

        private readonly CmReportRequest _request;
        private readonly object[] _theVars = new object[VariableCount];

        public ExportManager(CmReportRequest crr)
        {
            _request = crr;
        }

        /// <summary>The report request exported.</summary>
        public CmReportRequest Request
        {
            get { return _request; }
        }

        /// <summary>The values of the export variables @1..@10 (TheVars[0] is @1).</summary>
        public object[] TheVars
        {
            get { return _theVars; }
        }

        /// <summary>The SQL filter the ranger's selection adds to the export.</summary>
        public string AdditionalFilter { get; set; }

        private readonly List<string> _filesWritten = new List<string>();
        private readonly StringBuilder _sql = new StringBuilder();
        private string _outputFileName;
        private string _delimiter = ",";
        private bool _header;

        /// <summary>The files the last Export wrote.</summary>
        public List<string> FilesWritten
        {
            get { return _filesWritten; }
        }

        /// <summary>A file name that replaces the rule file's "&gt;&gt;" file.</summary>
        public string OverrideFileName { get; set; }

        /// <summary>Reads the export rule file (through the data portal, as the other rule files).</summary>
        public void ReadRexFile(string rexFileName)
        {
            byte[] procFile = CommandWithArg<byte[], OpenPortalFile, string>.Execute(rexFileName);
            _sql.Length = 0;
            using (StreamReader sr = new StreamReader(new MemoryStream(procFile)))
            {
                string rawString;
                while ((rawString = sr.ReadLine()) != null)
                {
                    string cleanString = rawString.Trim();
                    if (cleanString.StartsWith("//") || cleanString.Length == 0) continue;
                    if (cleanString.StartsWith(">>"))
                        _outputFileName = cleanString.Substring(2).Trim();
                    else if (cleanString.StartsWith("Delimiter ", StringComparison.OrdinalIgnoreCase))
                    {
                        string d = cleanString.Substring(10).Trim();
                        _delimiter = string.Equals(d, "Tab", StringComparison.OrdinalIgnoreCase) ? "\t" : d;
                    }
                    else if (string.Equals(cleanString, "Header", StringComparison.OrdinalIgnoreCase))
                        _header = true;
                    else
                        _sql.AppendLine(rawString);
                }
            }
            if (string.IsNullOrEmpty(_outputFileName))
                _outputFileName = Path.ChangeExtension(Path.GetFileName(rexFileName), ".Txt");
        }

        /// <summary>
        /// Runs the rule file's SELECT with the export variables and the selection, and writes its
        /// rows, delimited, to the rule's file; the file goes in FilesWritten.
        /// </summary>
        public void Export()
        {
            _filesWritten.Clear();
            if (_sql.Length == 0)
                throw new InvalidOperationException("The export rule file holds no SELECT to run.");
            string filter = string.IsNullOrEmpty(AdditionalFilter) ? "1=1" : "(" + AdditionalFilter + ")";
            // the SQL is taken as written: only braces are doubled so that {n} marks the parameters
            string sql = _sql.ToString().Replace("{", "{{").Replace("}", "}}");
            sql = Regex.Replace(sql, "@Filter", filter.Replace("{", "{{").Replace("}", "}}"), RegexOptions.IgnoreCase);
            List<object> args = new List<object>();
            sql = Regex.Replace(sql, "@(10|[1-9])(?![0-9])", m =>
            {
                args.Add(_theVars[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) - 1]);
                return "{" + (args.Count - 1).ToString(CultureInfo.InvariantCulture) + "}";
            });
            DataTable rows = SQLCommandDataTableParams.Execute(sql, null, args.ToArray());

            string fileName = ExpandDateTimeTokens(string.IsNullOrEmpty(OverrideFileName) ? _outputFileName : OverrideFileName);
            if (string.IsNullOrEmpty(Path.GetDirectoryName(fileName)))
            {
                int sensitivity = _request == null || string.IsNullOrEmpty(_request.RptName) ? 0 : ValviVik.PrireZa.Data.Reports.GetSensitivity(_request.RptName);
                fileName = Path.Combine(TransportManager.GetTempExportPath(sensitivity), fileName);
            }
            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                if (_header)
                {
                    List<string> names = new List<string>();
                    foreach (DataColumn c in rows.Columns) names.Add(c.ColumnName);
                    sw.WriteLine(string.Join(_delimiter, names.ToArray()));
                }
                foreach (DataRow r in rows.Rows)
                {
                    List<string> values = new List<string>();
                    foreach (object v in r.ItemArray)
                        values.Add(v == null || v == DBNull.Value ? string.Empty : Convert.ToString(v, CultureInfo.InvariantCulture));
                    sw.WriteLine(string.Join(_delimiter, values.ToArray()));
                }
            }
            _filesWritten.Add(fileName);
        }

        /// <summary>The text with its date/time tokens replaced by the current date and time (Csla.WORMapper.Utility.ExpandDateTimeTokens: $DT$, $D$, $T$, ...).</summary>
        public static string ExpandDateTimeTokens(string text)
        {
            return Csla.WORMapper.Utility.ExpandDateTimeTokens(text);
        }
    }
}
