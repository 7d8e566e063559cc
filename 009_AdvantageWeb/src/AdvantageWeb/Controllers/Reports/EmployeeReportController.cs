/*
 * Runs the employee report. The GET shows the parameter view for ActiveObject. The POST reads the
 * From/To range and the first sort sequence from the editors and, when the chosen report is a
 * Crystal .rpt file, exports it limited to the current site. OnCallback re-renders the tab control
 * partial. Each action loads ActiveObject from GetSelectedReport when it is null, and the POST
 * always returns the view with ActiveObject as its model.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data.Ranger;
using Csla.WORMapper;
using PrireZa.Web.Base.UI.Controllers;
using static ValviVik.PrireZa.BOL.Managers.TransportManager;
using System.IO;
using ValviVik.PrireZa.Data;
using DevExpress.Web.Mvc;

namespace AdvantageWeb.Controllers.Reports
{
    public class EmployeeReportController : ReportController
    {
        [HttpGet, Authorize]
        [LicenseSecurity]
        public ActionResult Employee(string id)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();
                       
            return View(ActiveObject);
        }

        [HttpPost, ActionName("Employee")]
        public ActionResult Employee(FormCollection form )
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            string reportname = EditorExtension.GetValue<String>("ReportFileName");
            // A missing report row or an empty file name skips straight to showing the view again.
            var rpt = ValviVik.PrireZa.Data.Reports.GetFirst("ReportName={0} and ReportSectionId={1}", string.Empty, reportname, ActiveObject.SectionId);

            if (rpt != null && !String.IsNullOrEmpty(rpt.ReportFilename))
            {
                SetRangerBO(ActiveObject);
                SelData.LoadForSection(ActiveObject.SectionId);
                ActiveObject.From = EditorExtension.GetValue<String>("From");
                ActiveObject.To = EditorExtension.GetValue<String>("To");
                // Only From, To and Sequence1 are read from the form for this report.
                ActiveObject.Sequence1 = SelData.DataNameFromLabel(EditorExtension.GetValue<String>("Sequence1"));

                switch (Path.GetExtension(rpt.ReportFilename).ToUpperInvariant())
                {
                    case ".RPT":
                        var rptReq = new CmReportRequest(rpt.ReportFilename);
                        rptReq.RptFriendlyName = rpt.ReportFilename;
                        rptReq.RangerBO1 = ActiveObject;
                        // set the culture on the Ranger BO
                        var emp = EMPLOYEE.Get(this.UserID);

                        rptReq.RangerBO1.LanguageCode = (emp.DefaultLocale == null) ? Request.UserLanguages[0] : emp.DefaultLocale;
                        rptReq.RangerBO1.SetCulture();

                        // For SiteID 7 this becomes {EMPLOYEE.EMPLOYEESITEID}='7'. It filters on
                        // the employee's site rather than the crib site used by the checked-out
                        // and transaction reports.
                        rptReq.DataRestriction = string.Format("{{EMPLOYEE.EMPLOYEESITEID}}='{0}'", SiteID);

                        // now process the report
                        List<AddedFileInfo> retList = CmCrystal.ExportReportsChosen(rptReq);
                        // Only the first exported file name is handed on, through TempData.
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
            ViewData["RptFriendlyName"] = form["RptFriendlyName"].Replace(",", "");
            // The label as picked in the editor, not the translated data name, goes back to the
            // view.
            ViewData["Sequence1"] = EditorExtension.GetValue<String>("Sequence1");

            Session["UsePdf"] = EditorExtension.GetValue<string>("cbUsePdf");

            return View();
        }

        public ActionResult OnCallback()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            return PartialView("EmployeeReportTabControl", ActiveObject);
        }
    }
}
