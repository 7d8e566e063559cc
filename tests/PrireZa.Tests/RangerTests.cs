/*
 * Tests the ranger's report selection. Each test builds a RangerBO as a report page does, wraps it
 * in a CmReportRequest and passes it to CmCrystal.ExportReportsChosen, which returns the files it
 * wrote. The text of a written file shows the selection formula and the rows that passed it. The
 * bin tests make their rows through NewBins, the transaction test saves its own TRANS rows, and
 * the last test writes its own export definition to the temp folder. Each run uses a tag from a
 * new GUID so its rows stand apart from others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The ranger's report selection, sent as the web site's report pages send it (002's CmCrystal, the report engine's stand-in).</summary>
    public class RangerTests
    {
        /// <summary>A new crib with the bins tag-1 .. tag-count of item tag.</summary>
        private static void NewBins(string tag, int count)
        {
            // A fresh crib holds the bins, numbered from 1 up to and including count.
            short cribNo = FreeKeys.Crib();
            Crib crib = Crib.Create();
            crib.CribMember = cribNo;
            crib.Save();
            for (int i = 1; i <= count; i++)
            {
                STATION s = STATION.Create();
                // Bin names are the tag, a dash and the index, so a count of 3 gives tag-1, tag-2
                // and tag-3.
                s.CribBin = tag + "-" + i;
                s.Crib = cribNo;
                s.Item = tag;
                s.Save();
            }
        }

        [Fact]
        public void A_bin_report_range_becomes_the_selection_and_only_its_bins_are_written()
        {
            string tag = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewBins(tag, 3);

            // as BinReportController: the criteria page's range on the bin, then the report request
            RangerBO rbo = RangerBO.Create();
            // ReportListChanged is called before the section and range are set.
            rbo.ReportListChanged();
            rbo.SectionId = 39;
            rbo.Sequence1 = "Station.CribBin";
            // The expected output treats From and To as inclusive: tag-1 and tag-2 are in and
            // tag-3 is out.
            rbo.From = tag + "-1";
            rbo.To = tag + "-2";
            CmReportRequest request = new CmReportRequest("Bins.rpt");
            request.RptFriendlyName = "Bins.rpt";
            request.RangerBO1 = rbo;
            // Returns the files the export wrote; this report must give exactly one.
            List<TransportManager.AddedFileInfo> files = CmCrystal.ExportReportsChosen(request);

            Assert.Single(files);
            string text = File.ReadAllText(files[0].FileName);
            Assert.Contains("Selection formula: ", text);
            // Only the lower bound is checked in the formula text; the row count of 2 checks the
            // upper bound.
            Assert.Contains("{Station.CribBin} >= '" + tag + "-1'", text);
            Assert.Contains("Rows of Station (2)", text);
            // Each bin is matched with its following tab, so tag-1 cannot match inside a longer
            // name such as tag-10.
            Assert.Contains(tag + "-1\t", text);
            Assert.Contains(tag + "-2\t", text);
            Assert.DoesNotContain(tag + "-3\t", text);
        }

        [Fact]
        public void A_transaction_report_with_only_an_end_date_leaves_out_later_transactions()
        {
            string tag = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Two days, with the end date given below falling between them.
            DateTime[] days = { new DateTime(2026, 1, 10), new DateTime(2026, 3, 10) };
            for (int i = 1; i <= 2; i++)
            {
                // Each ISSUE transaction takes its day from days, on bin tag-1 or tag-2.
                TRANS t = TRANS.Create("ISSUE", days[i - 1]);
                t.CribBin = tag + "-" + i;
                t.Quantity = 1;
                t.Save();
            }

            // as TransactionReportController: the bin range, and the transaction date (as the page lists
            // the section's dates) with only an end given
            DateDataClass dates = new DateDataClass();
            // The section's date fields are loaded so the TRANS.Transdate label can be given as
            // the page lists it.
            dates.LoadForSection(12);
            RangerBO rbo = RangerBO.Create();
            rbo.ReportListChanged();
            rbo.SectionId = 12;
            rbo.Sequence1 = "Trans.CribBin";
            rbo.From = tag + "-1";
            rbo.To = tag + "-2";
            rbo.DateSelectionLabel = dates.First(d => d.DataName == "TRANS.Transdate").LabelName;
            // Specify with only DateTo set leaves the start open. The first transaction falls
            // before the end date and the second after it.
            rbo.DateSelectionType = "Specify";
            rbo.DateTo = new DateTime(2026, 2, 1);
            CmReportRequest request = new CmReportRequest("Trans.rpt");
            request.RptFriendlyName = "Trans.rpt";
            request.RangerBO1 = rbo;
            List<TransportManager.AddedFileInfo> files = CmCrystal.ExportReportsChosen(request);

            string text = File.ReadAllText(files[0].FileName);
            Assert.Contains(tag + "-1\t", text);
            // Both bins are inside the bin range, so tag-2 can be left out only by the end date.
            Assert.DoesNotContain(tag + "-2\t", text);
        }

        [Fact]
        public void An_export_with_a_free_form_criteria_in_braces_writes_only_the_bins_it_names()
        {
            string tag = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewBins(tag, 2);
            string rex = Path.Combine(Path.GetTempPath(), tag + ".Rex");
            // The definition has a comment line, a line naming the output tag.Txt after >>, and a
            // query whose @Filter takes the selection.
            File.WriteAllText(rex, "// bins of the selection\n>> " + tag + ".Txt\nSELECT CRIBBIN FROM STATION WHERE @Filter ORDER BY CRIBBIN\n");

            // as the criteria page's free-form criteria, in report formula syntax
            RangerBO rbo = RangerBO.Create();
            // The free-form criteria uses braced report formula syntax and names only tag-2.
            rbo.FreeFormCrystal = "{STATION.CribBin} = '" + tag + "-2'";
            CmReportRequest request = new CmReportRequest(rex);
            request.RangerBO1 = rbo;
            List<TransportManager.AddedFileInfo> files = CmCrystal.ExportReportsChosen(request);

            Assert.Single(files);
            // The written file must hold exactly the one bin name and nothing else.
            Assert.Equal(new[] { tag + "-2" }, File.ReadAllLines(files[0].FileName));
        }
    }
}
