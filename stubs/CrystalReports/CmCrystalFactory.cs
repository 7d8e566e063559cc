// Stand-in for the Crystal Reports engine behind ValviVik.Crystal.Interface (the factory that
// CmCrystal loads by the CmCrystalFactory app setting, with its viewer and report-request control).
// Set CmCrystalFactory = "ValviVik.Crystal.StandIn.CmCrystalFactory,CMCrystalStandIn".
using System;
using System.IO;
using ValviVik.Crystal.Interface;

namespace ValviVik.Crystal.StandIn
{
    public class CmCrystalFactory : ICmCrystalFactory
    {
        public ICmCrystal CreateReport()
        {
            return new CmCrystalReport();
        }

        public ICmCrystalViewer CreateViewer()
        {
            return new CmCrystalViewer();
        }

        public ICmCrystalControl CreateControl(string fileName)
        {
            return new CmCrystalControl(fileName);
        }

        /// <summary>
        /// Folder where viewed and printed reports are written (there is no window or printer):
        /// the temp folder's CMCrystalStandIn.
        /// </summary>
        internal static string OutputFolder
        {
            get
            {
                string folder = Path.Combine(Path.GetTempPath(), "CMCrystalStandIn");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>A file in OutputFolder named after the report, the kind of output and the time.</summary>
        internal static string OutputFile(string reportName, string kind)
        {
            string name = Path.GetFileNameWithoutExtension(reportName ?? string.Empty);
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            if (name.Length == 0) name = "report";
            return Path.Combine(OutputFolder,
                string.Format("{0}-{1}-{2:yyyyMMddHHmmssfff}.txt", name, kind, DateTime.Now));
        }
    }

    /// <summary>
    /// Shows a report: writes it out as text to a file in the output folder (see LastFile).
    /// </summary>
    public class CmCrystalViewer : ICmCrystalViewer
    {
        private ICmCrystal _source;

        /// <summary>The file the last Show wrote.</summary>
        public string LastFile { get; private set; }

        public void SetReportSource(ICmCrystal report)
        {
            _source = report;
        }

        public void Show(ICmCrystal report)
        {
            if (report == null) report = _source;
            if (report == null) throw new ArgumentNullException("report");
            _source = report;
            CmCrystalReport rpt = report as CmCrystalReport;
            if (rpt == null)
                throw new ArgumentException("The report was not made by this engine", "report");
            string name = string.IsNullOrEmpty(rpt.GetRptFriendlyName()) ? rpt.GetRptName() : rpt.GetRptFriendlyName();
            LastFile = CmCrystalFactory.OutputFile(name, "view");
            rpt.Export(CmExportFormat.Txt, LastFile);
        }
    }

    /// <summary>
    /// A report-request control loaded from a file: holds the request text of that file; once the
    /// request is taken (RemoveFluff) it serves as the request's viewer.
    /// </summary>
    public class CmCrystalControl : CmCrystalViewer, ICmCrystalControl
    {
        private string _request;

        public CmCrystalControl(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                _request = File.ReadAllText(fileName);
            else
                _request = fileName ?? string.Empty;
        }

        public string GetReportString()
        {
            return _request;
        }

        public void RemoveFluff()
        {
            _request = string.Empty;
        }
    }
}
