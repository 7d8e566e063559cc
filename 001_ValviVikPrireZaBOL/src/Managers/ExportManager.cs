using System;
using ValviVik.PrireZa.BOL.Ranger;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// The export manager of report and file exports: holds what the ranger hands the export
    /// engine for a report request (the request, the @1.. variables, the SQL filter of the
    /// selection), and the expansion of date/time tokens in export file names that the file
    /// processors use.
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

        /// <summary>The text with its date/time tokens replaced by the current date and time (Csla.WORMapper.Utility.ExpandDateTimeTokens: $DT$, $D$, $T$, ...).</summary>
        public static string ExpandDateTimeTokens(string text)
        {
            return Csla.WORMapper.Utility.ExpandDateTimeTokens(text);
        }
    }
}
