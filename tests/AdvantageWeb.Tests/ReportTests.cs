/*
 * Checks that two report pages pass on what the user chose. The bin test builds a crib with three
 * bins and a report row, posts a bin range as the criteria page would, and then reads the file
 * that was written for the report engine. The transaction test stores a transaction-type choice in
 * one signed-in session and checks that a later session for another employee does not see it.
 */
using System.IO;
using System.Linq;
using System.Web.Mvc;
using AdvantageWeb.Controllers.Reports;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>A report's criteria page sends its selection to the report engine.</summary>
    public class ReportTests
    {
        [Fact]
        public void The_bin_report_reaches_the_report_engine_with_the_range_and_site_chosen()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            Crib crib = Behind.NewCrib(site.SiteID);
            // The three bins are named from the crib, the tag and the letters A, B and C, so the
            // range A to B posted below must take two of them and leave C out.
            foreach (string bin in new[] { "A", "B", "C" })
            {
                STATION s = STATION.Create();
                s.CribBin = crib.CribMember + "-" + tag + bin;
                s.Crib = crib.CribMember;
                s.Save();
            }
            Reports report = Reports.Create();
            report.ReportName = "Bins " + tag;
            report.ReportFilename = "Bins" + tag + ".rpt";
            report.ReportSectionID = 1;
            report.Save();
            EMPLOYEE e = Behind.NewEmployee(tag, site.SiteID);
            e.DefaultLocale = "en-US";
            Behind.SignIn(e.Save(), site.SiteID);

            SelDataClass selections = new SelDataClass();
            // Section 1 matches the ReportSectionID given to the report row above; its selection
            // list supplies the label for STATION.CribBin, which the page posts as Sequence1.
            selections.LoadForSection(1);
            string cribBinLabel = selections.First(x => x.DataName == "STATION.CribBin").LabelName;
            Behind.Request(Behind.Values("ReportFileName", report.ReportName, "Sequence1", cribBinLabel,
                "From", crib.CribMember + "-" + tag + "A", "To", crib.CribMember + "-" + tag + "B",
                "DateSelectionType", "Specify", "Consignment", "0"));
            var controller = Behind.Controller<BinReportController>("BinReport", "1");
            controller.BinReport(new FormCollection(Behind.Values("RptFriendlyName", "Bins")));

            // TempData["Report"] holds the path of the file written for the report engine; its
            // text carries the selection formula, the site filter and the rows that were found.
            string written = File.ReadAllText((string)controller.TempData["Report"]);
            Assert.Contains("{STATION.CribBin} >= '" + crib.CribMember + "-" + tag + "A'", written);
            Assert.Contains("{CRIB.SITEID}='" + site.SiteID + "'", written);
            // Two rows, A and B: C lies above the upper bound of the range.
            Assert.Contains("Rows of STATION (2)", written);
            Assert.Contains(crib.CribMember + "-" + tag + "A", written);
            Assert.Contains(crib.CribMember + "-" + tag + "B", written);
            Assert.DoesNotContain(crib.CribMember + "-" + tag + "C", written);
        }

        [Fact]
        public void The_transaction_types_chosen_in_one_session_are_not_shown_in_another()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            Behind.SignIn(Behind.NewEmployee(tag + "A", site.SiteID), site.SiteID);
            Behind.Controller<TransactionReportController>("Transaction", "12").Transaction(new FormCollection(
                Behind.Values("RptFriendlyName", "Transactions", "hiddenFieldtranstypes", "I", "hiddenFielditemtypes", "")));
            var mine = Behind.Controller<TransactionReportController>("TransType", "12");
            mine.TransType();
            Assert.Equal("I", mine.TempData["TransTypes"]);

            // This SignIn starts a new session for a second employee, so the TempData read after
            // it must not carry the first session's "I".
            Behind.SignIn(Behind.NewEmployee(tag + "B", site.SiteID), site.SiteID);
            var other = Behind.Controller<TransactionReportController>("TransType", "12");
            other.TransType();
            Assert.Null(other.TempData["TransTypes"]);
        }
    }
}
