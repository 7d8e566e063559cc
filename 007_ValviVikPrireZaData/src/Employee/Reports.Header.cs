/*
 * Adds header and footer text, a render count and a section id to Reports, each with the same
 * notify-on-change setter. ReportFilename is a second name for ReportFileName. GetWithRptFileName
 * turns a path or bare name into a lookup on REPORTFILENAME.
 */
using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The header and footer text printed on the report, how often it was run, and its section.
    /// </summary>
    public partial class Reports
    {
        [DataMember]
        public String ReportHeader
        {
            get { return _reportHeader; }
            set
            {
                if (_reportHeader != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTHEADER_PROP, _reportHeader, "_reportHeader");
                    _reportHeader = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTHEADER_PROP);
                }
            }
        }

        [DataMember]
        public String ReportFooter
        {
            get { return _reportFooter; }
            set
            {
                if (_reportFooter != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTFOOTER_PROP, _reportFooter, "_reportFooter");
                    _reportFooter = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTFOOTER_PROP);
                }
            }
        }

        [DataMember]
        public Int32? RenderCount
        {
            get { return _renderCount; }
            set
            {
                // Under nullable comparison, setting 0 when the count is null counts as a change
                // and notifies, and setting null back notifies again.
                if (_renderCount != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDRENDERCOUNT_PROP, _renderCount, "_renderCount");
                    _renderCount = value;
                    PropertyHasChanged(ReportsSchema.FIELDRENDERCOUNT_PROP);
                }
            }
        }

        [DataMember]
        public Int32? ReportSectionID
        {
            get { return _reportSectionID; }
            set
            {
                if (_reportSectionID != value)
                {
                    OnPropertyChanging(ReportsSchema.FIELDREPORTSECTIONID_PROP, _reportSectionID, "_reportSectionID");
                    _reportSectionID = value;
                    PropertyHasChanged(ReportsSchema.FIELDREPORTSECTIONID_PROP);
                }
            }
        }

        /// <summary>The report's file name (ReportFileName under the spelling some callers use).</summary>
        public String ReportFilename
        {
            // Has no field of its own; get and set forward to ReportFileName, so storage and
            // notification are whatever that property does.
            get { return ReportFileName; }
            set { ReportFileName = value; }
        }

        /// <summary>
        /// The REPORTS row whose file name is the file name of rptFileName (a path or a bare name);
        /// null when none.
        /// </summary>
        public static Reports GetWithRptFileName(string rptFileName)
        {
            // Null or empty input returns null without querying.
            if (string.IsNullOrEmpty(rptFileName))
                return null;
            // Backslashes become forward slashes first, so a Windows-style path is split even
            // where backslash is not a directory separator. For example, C:\rpts\Pay.rpt becomes
            // C:/rpts/Pay.rpt and then Pay.rpt, while a bare Pay.rpt passes through unchanged.
            // Only the name is compared, so the same name in different folders leads to the same
            // lookup.
            string name = System.IO.Path.GetFileName(rptFileName.Replace('\\', '/'));
            // The second argument is empty, where ReportSection.ReportList passes REPORTNAME to
            // GetList in that position.
            return GetFirst("REPORTFILENAME={0}", string.Empty, name);
        }

        private String _reportHeader;
        private String _reportFooter;
        private Int32? _renderCount;
        private Int32? _reportSectionID;
    }

    public static partial class ReportsSchema
    {
        public const string FIELDREPORTHEADER_PROP = "ReportHeader";
        public const string FIELDREPORTFOOTER_PROP = "ReportFooter";
        public const string FIELDRENDERCOUNT_PROP = "RenderCount";
        public const string FIELDREPORTSECTIONID_PROP = "ReportSectionID";
    }
}
