/*
 * Runs the bin report page. The GET action and the callback load the selected report into
 * ActiveObject only when none is held, so all three actions share one report object. The POST
 * action fills that object from the DevExpress editor values and looks up the report file for the
 * chosen name and section. For a .RPT file it exports the report and puts the exported file name
 * in TempData["Report"]. The POST always redisplays the view with ActiveObject as its model,
 * whether or not an export ran.
 */
using System;
using System.Web.Mvc;
using PrireZa.Web.Base.UI.Controllers;
using PrireZa.Web.Base.Util;

using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data;
using System.IO;
using DevExpress.Web.Mvc;


namespace AdvantageWeb.Controllers.Reports
{
    public class BinReportController : ReportController
    {
        #region Action Methods

        /// <summary>
        /// Shows the report parameter page; a report already held in ActiveObject is reused rather
        /// than fetched again.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get), Authorize][LicenseSecurity]
        public ActionResult BinReport(string id)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();
            return View(ActiveObject);
        }

        /// <summary>
        /// The ActionName lets this overload answer POSTs to the same BinReport URL as the GET
        /// action; the HTTP verb tells the two apart.
        /// </summary>
        [ActionName("BinReport")][AcceptVerbs(HttpVerbs.Post)]
        public ActionResult BinReport(FormCollection form)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // Values are read by editor name through EditorExtension.GetValue, not from the form
            // collection, so these names must match the editors in the view.
            string reportname = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("ReportFileName");
            // Takes the first report row matching the chosen name and the active object's section.
            // If there is none, or its file name is empty, no parameters are read and nothing is
            // exported.
            ValviVik.PrireZa.Data.Reports reports = WORMapperBusinessBase<ValviVik.PrireZa.Data.Reports>.GetFirst("ReportName={0} and ReportSectionId={1}",
                                                              string.Empty, reportname, ActiveObject.SectionId);
            if (reports != null && !string.IsNullOrEmpty(reports.ReportFilename))
            {
                    SetRangerBO(ActiveObject);
                    // SelData is loaded for the report's section before DataNameFromLabel is used
                    // below to turn the chosen Sequence1 label into a data name.
                    SelData.LoadForSection(ActiveObject.SectionId);
                    ActiveObject.From = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("From");
                    ActiveObject.To = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("To");
                    ActiveObject.Sequence1 = SelData.DataNameFromLabel(DevExpress.Web.Mvc.EditorExtension.GetValue<string>("Sequence1"));
                    ActiveObject.DateSelectionLabel = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("DateSelectionLabel");

                    string dateType = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("DateSelectionType");
                    // Any date type other than "Specify" is turned into a range by GetDatesFromTo.
                    // Only "Specify" takes DateFrom and DateTo straight from the date editors, and
                    // either may be null.
                    if (dateType != "Specify")
                        GetDatesFromTo(dateType);
                    else
                    {
                        ActiveObject.DateFrom = DevExpress.Web.Mvc.EditorExtension.GetValue<DateTime?>("DateFrom");
                        ActiveObject.DateTo = DevExpress.Web.Mvc.EditorExtension.GetValue<DateTime?>("DateTo");
                    }

                    // Convert.ToInt32 turns a null string into 0, while non-numeric text throws
                    // FormatException.
                    ActiveObject.BinConsignment = Convert.ToInt32(DevExpress.Web.Mvc.EditorExtension.GetValue<string>("Consignment"));

                    // ToUpperInvariant makes the extension match ignore case, so "bins.rpt" is
                    // handled. Any other extension leaves TempData unset.
                    switch (Path.GetExtension(reports.ReportFilename).ToUpperInvariant())
                    {
                        case ".RPT"://It is a crystal report
                            CmReportRequest request = new CmReportRequest(reports.ReportFilename);
                            request.RptFriendlyName = reports.ReportFilename;
                            request.RangerBO1 = ActiveObject ;
                            var emp = WORMapperBusinessBase<EMPLOYEE>.Get(UserID);

                            // Uses the employee's default locale, or the browser's first preferred
                            // language when that locale is null.
                            request.RangerBO1.LanguageCode = emp.DefaultLocale ?? Request.UserLanguages[0];
                            request.RangerBO1.SetCulture();

                            // Restricts the report to the current site. The doubled braces give
                            // literal braces in string.Format, so site 12 becomes
                            // {CRIB.SITEID}='12'.
                            request.DataRestriction = string.Format("{{CRIB.SITEID}}='{0}'", SiteID);
                            var rptFiles = CmCrystal.ExportReportsChosen(request);
                            if (rptFiles.Count > 0)
                            {
                                // Only the first exported file is passed on, and through TempData
                                // it lasts only into the next request.
                                string file = rptFiles[0].FileName;
                                TempData["Report"] = file;
                            }
                            request.RangerBO1.RestoreCulture();
                            break;
                    }
            }
            
            ViewData.Model = ActiveObject;
            // Commas are stripped from the posted friendly name, so "Bin,Report" becomes
            // "BinReport".
            ViewData["RptFriendlyName"] = form["RptFriendlyName"].Replace(",", string.Empty);
            ViewData["Sequence1"] = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("Sequence1");
            // The raw cbUsePdf editor value is kept in session for later requests.
            Session["UsePdf"] = DevExpress.Web.Mvc.EditorExtension.GetValue<string>("cbUsePdf");
            return View();
        }

         /// <summary>
         /// The callback returns only the BinReportTabControl partial for the selected report.
         /// </summary>
         public ActionResult OnCallback()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();
            return PartialView("BinReportTabControl", ActiveObject);
        }
         #endregion
    }
}
