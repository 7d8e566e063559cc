using System;
using System.Collections.Generic;
using System.Xml;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// A report chosen for a ranger run: its report file and the name it is shown by.
    /// </summary>
    [Serializable]
    public class ChosenReport
    {
        private string _reportFriendlyName;

        protected ChosenReport()
        {
        }

        public string ReportFilename { get; set; }

        public string ReportFriendlyName
        {
            get { return _reportFriendlyName; }
        }

        public static ChosenReport Create(string reportFilename, string reportFriendlyName)
        {
            ChosenReport report = new ChosenReport();
            report.ReportFilename = reportFilename;
            report._reportFriendlyName = reportFriendlyName;
            return report;
        }

        public static ChosenReport Get(string reportFilename, string reportFriendlyName)
        {
            return Create(reportFilename, reportFriendlyName);
        }

        /// <summary>The report of a saved report-list action item: S2 the file, S1 the name.</summary>
        public static ChosenReport Get(ActionItem ai)
        {
            return Create(ai.S2, ai.S1);
        }
    }

    /// <summary>
    /// The reports chosen for a ranger run. It is kept in the ranger's own XML
    /// (ReportsChosen/ReportChosen with Rpt and Name), so saving it as a child writes nothing.
    /// </summary>
    [Serializable]
    public class ChosenReportsList : List<ChosenReport>
    {
        /// <summary>Adds the reports written as ReportChosen elements (Rpt, Name).</summary>
        public void LoadFromXML(XmlDocument doc, XmlNode node)
        {
            foreach (XmlNode n in node.SelectNodes("ReportChosen"))
            {
                XmlNode rpt = n.SelectSingleNode("Rpt");
                XmlNode name = n.SelectSingleNode("Name");
                Add(ChosenReport.Create(rpt == null ? null : rpt.InnerText, name == null ? null : name.InnerText));
            }
        }

        private void Child_Update(object parameter)
        {
        }
    }
}
