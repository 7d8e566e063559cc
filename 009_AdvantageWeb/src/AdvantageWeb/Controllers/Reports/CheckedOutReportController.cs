/*
 * Handles the checked-out report page. The GET action shows the parameter view. The POST copies
 * the submitted editor values onto ActiveObject and, when the chosen file is a Crystal .rpt,
 * exports it. OnCallback re-renders the tab control partial. Every action first loads ActiveObject
 * from GetSelectedReport when it is still null, so any of them can be the first request to run.
 * The POST passes the exported file name on through TempData["Report"] and stores the PDF checkbox
 * value in Session. It returns the view with ActiveObject as the model even when no report row is
 * found.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using DevExpress.Web.Mvc;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Util;
using PrireZa.Web.Base.UI.Controllers;
using ValviVik.PrireZa.Data.NameValueLists;
using static ValviVik.PrireZa.BOL.Managers.TransportManager;
using System.IO;

namespace AdvantageWeb.Controllers.Reports
{
    public class CheckedOutReportController : ReportController
    {
        [HttpGet, Authorize]
        [LicenseSecurity]
        public ActionResult CheckedOutReport(string id)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            return View(ActiveObject);
        }

        [HttpPost, ActionName("CheckedOutReport")]
        public ActionResult CheckedOutReport(FormCollection form)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            var reportname = EditorExtension.GetValue<string>("ReportFileName");
            // Looks up the report row by the name chosen in the ReportFileName editor and the
            // section of the active report. If no row is found, or it has no file name, the whole
            // export block is skipped and the view is simply shown again.
            var rpt = ValviVik.PrireZa.Data.Reports.GetFirst("ReportName={0} and ReportSectionId={1}", string.Empty, reportname, ActiveObject.SectionId);

            if (rpt != null && !string.IsNullOrEmpty(rpt.ReportFilename))
            {
                SetRangerBO(ActiveObject);
                SelData.LoadForSection(ActiveObject.SectionId);
                ActiveObject.From = EditorExtension.GetValue<string>("From");
                ActiveObject.To = EditorExtension.GetValue<string>("To");
                // Sequence labels shown in the editors are turned into data names through SelData,
                // which was just loaded for this report's section.
                ActiveObject.Sequence1 = SelData.DataNameFromLabel(EditorExtension.GetValue<string>("Sequence1"));
                ActiveObject.DateSelectionLabel = EditorExtension.GetValue<string>("DateSelectionLabel");
                string choice = EditorExtension.GetValue<string>("DateSelectionType");
                // Any date choice other than "Specify" is resolved by GetDatesFromTo; only
                // "Specify" takes DateFrom and DateTo straight from the editors.
                if (choice != "Specify") { GetDatesFromTo(choice); }
                else
                {
                    ActiveObject.DateFrom = EditorExtension.GetValue<DateTime?>("DateFrom");
                    ActiveObject.DateTo = EditorExtension.GetValue<DateTime?>("DateTo");
                }
                // Convert.ToInt32 and Convert.ToBoolean turn a null string into 0 and false, so an
                // empty editor gives those defaults. Non-numeric or non-boolean text throws
                // FormatException.
                ActiveObject.Days = Convert.ToInt32(EditorExtension.GetValue<string>("Days"));
                ActiveObject.Sequence2 = SelData.DataNameFromLabel(EditorExtension.GetValue<string>("Sequence2"));
                ActiveObject.Sequence3 = SelData.DataNameFromLabel(EditorExtension.GetValue<string>("Sequence3"));
                ActiveObject.Sequence4 = SelData.DataNameFromLabel(EditorExtension.GetValue<string>("Sequence4"));
                ActiveObject.Ascending1 = Convert.ToBoolean(EditorExtension.GetValue<string>("Ascending1"));
                ActiveObject.Ascending2 = Convert.ToBoolean(EditorExtension.GetValue<string>("Ascending2"));
                ActiveObject.Ascending3 = Convert.ToBoolean(EditorExtension.GetValue<string>("Ascending3"));
                ActiveObject.Ascending4 = Convert.ToBoolean(EditorExtension.GetValue<string>("Ascending4"));
                ActiveObject.FreeFormCrystal = EditorExtension.GetValue<string>("FreeFormCrystal");
                ActiveObject.FreeFormLabel = EditorExtension.GetValue<string>("FreeFormLabel");
                ActiveObject.SelectionList.Clear();

                // The extension is upper-cased, so "report.rpt" and "REPORT.RPT" both match. A
                // file with any other extension produces no export, and the view is still
                // returned.
                switch (Path.GetExtension(rpt.ReportFilename).ToUpperInvariant())
                {
                    case ".RPT":
                        var rptReq = new CmReportRequest(rpt.ReportFilename);
                        rptReq.RptFriendlyName = rpt.ReportFilename;
                        rptReq.RangerBO1 = ActiveObject;
                        // set the culture on the Ranger BO
                        var emp = EMPLOYEE.Get(this.UserID);

                        // Uses the employee's DefaultLocale, or the browser's first preferred
                        // language when that is null. SetCulture applies it before the export and
                        // RestoreCulture puts the previous culture back afterwards.
                        rptReq.RangerBO1.LanguageCode = (emp.DefaultLocale == null) ? Request.UserLanguages[0] : emp.DefaultLocale;
                        rptReq.RangerBO1.SetCulture();

                        // Doubled braces are escapes in string.Format, so for SiteID 7 this gives
                        // {CRIB.SITEID}='7', which limits the Crystal data to the current site.
                        rptReq.DataRestriction = string.Format("{{CRIB.SITEID}}='{0}'", SiteID);

                        // now process the report
                        List<AddedFileInfo> retList = CmCrystal.ExportReportsChosen(rptReq);
                        // When the export returns several files, only the first file name is
                        // handed to the next request through TempData.
                        if (retList.Count > 0)
                        {
                            var strImagedReport = retList[0].FileName;
                            TempData["Report"] = strImagedReport;
                        }

                        // set the culture back to the original for the Ranger BO
                        rptReq.RangerBO1.RestoreCulture();
                        break;
                }
            }

            ViewData.Model = ActiveObject;
            // Commas are stripped from the posted friendly name before it goes to the view.
            ViewData["RptFriendlyName"] = form["RptFriendlyName"].Replace(",", "");
            ViewData["Sequence1"] = EditorExtension.GetValue<string>("Sequence1");

            Session["UsePdf"] = EditorExtension.GetValue<string>("cbUsePdf");

            return View();
        }

        public ActionResult OnCallback()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            return PartialView("CheckedOutReportTabControl", ActiveObject);
        }
    }
}
