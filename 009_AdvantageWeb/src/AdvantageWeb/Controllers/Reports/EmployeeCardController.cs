/*
 * Drives the employee card report, which prints labels for employees picked on the page. The GET
 * clears the remembered employee selection. Employee lists the site's employees as a partial view
 * and passes that selection through TempData. The POST saves one BinLabel per requested label for
 * each chosen employee, records the batch on ActiveObject and exports the Crystal .rpt file. The
 * posted comma-separated employee list is kept in Session through _emps, so the employee partial
 * can show it again after the post.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using PrireZa.Web.Base.UI.Controllers;
using Csla.WORMapper;
using DevExpress.Web.Mvc;
using static ValviVik.PrireZa.BOL.Managers.TransportManager;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Ranger;

namespace AdvantageWeb.Controllers.Reports
{
    public class EmployeeCardController : ReportController
    {
        /// <summary>
        /// Backed by Session, so the selection outlives this controller instance. It is null after
        /// a fresh GET and holds the raw hidden-field string after a POST.
        /// </summary>
        Object _emps
        {
            get { return Session["EmployeeCardEmployees"]; }
            set { Session["EmployeeCardEmployees"] = value; }
        }

        [HttpGet, Authorize]
        [LicenseSecurity]
        public ActionResult EmployeeCard(string id)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();
            _emps = null;

            return View(ActiveObject);
        }

        public ActionResult OnCallback()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            return PartialView("EmployeeCardTabControl", ActiveObject);
        }

        public ActionResult Employee()
        {
            TempData["Employees"] = _emps;
            // The partial gets every employee of the site from GetEmployees, while TempData
            // carries the earlier selection alongside it.
            return PartialView( GetEmployees() );
        }

        IList GetEmployees()
        {
            IList list = null;

            SQLFilterBuilder builder = string.Empty;
            // For SiteID 3 the filter becomes EmployeeSiteID=3, so only employees of the current
            // site are returned.
            builder.AppendFormat("EmployeeSiteID={0}", SiteID);            
                        
            list = ObjectListFactory.GetLookupList(typeof(EMPLOYEE),builder.ToString(),string.Empty);
                              
            return list;
        }

        [HttpPost, ActionName("EmployeeCard")]
        public ActionResult EmployeeCard(string hiddenFieldEmployees, FormCollection form)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            string reportname = EditorExtension.GetValue<String>("ReportFileName");
            var rpt = ValviVik.PrireZa.Data.Reports.GetFirst("ReportName={0} and ReportSectionId={1}", string.Empty, reportname, ActiveObject.SectionId);

            if (rpt != null && !String.IsNullOrEmpty(rpt.ReportFilename))
            {
                SetRangerBO(ActiveObject, RptDlg.EmployeeCard);
                SelData.LoadForSection(ActiveObject.SectionId);
                ActiveObject.NumberOfLabels = Convert.ToInt32(EditorExtension.GetValue<String>("NumberOfLabels"));
                ActiveObject.StartingLabel = Convert.ToInt32(EditorExtension.GetValue<String>("StartingLabel"));
                // Runs after NumberOfLabels and StartingLabel are read, because GetEmployeeValues
                // takes both from ActiveObject.
                GetEmployeeValues(form["hiddenFieldEmployees"], ActiveObject);

                switch (Path.GetExtension(rpt.ReportFilename).ToUpperInvariant())
                {
                    case ".RPT":
                        var rptReq = new CmReportRequest(rpt.ReportFilename);
                        rptReq.RptFriendlyName = rpt.ReportFilename;
                        rptReq.RangerBO1 = ActiveObject;
                        // set the culture on the Ranger BO
                        var emp = EMPLOYEE.Get(this.UserID);

                        // Same locale choice as the other report actions: the employee's
                        // DefaultLocale, else the browser's first language. Unlike them, no
                        // DataRestriction is set before this export.
                        rptReq.RangerBO1.LanguageCode = (emp.DefaultLocale == null) ? Request.UserLanguages[0] : emp.DefaultLocale;
                        rptReq.RangerBO1.SetCulture();

                        // now process the report
                        List<AddedFileInfo> retList = CmCrystal.ExportReportsChosen(rptReq);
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
            // Remembered in Session so that Employee() can hand the same selection back to the
            // partial view.
            _emps = form["hiddenFieldEmployees"];

            Session["UsePdf"] = EditorExtension.GetValue<string>("cbUsePdf");

            return View();
        }

        private void GetEmployeeValues(String selectedemps, RangerBO ActiveObject)
        {
            // The list is created with StartingLabel minus one, for example 0 when labels start at
            // 1.
            BinLabelList list    = BinLabelList.Create(ActiveObject.StartingLabel-1);

            string[]     emps    = selectedemps.Split(',');

            // Each id in the comma-separated list gets NumberOfLabels labels in order. For
            // example, "12,15" with NumberOfLabels 3 gives labels for 12, 12, 12, 15, 15, 15. A
            // NumberOfLabels of 0 or less adds none.
            foreach (var empstr in emps)
            {                
                var emp = EMPLOYEE.Get(empstr);
                               
                for (int x = 1; x <= ActiveObject.NumberOfLabels; x++)
                        list.Add(BinLabel.Create(emp));
            }

            // The object returned by Save is kept in place of the original list, because BatchId
            // is read from it.
            list = (BinLabelList)list.Save();

            // When the saved list has no batch id, batch 1 is used; otherwise its own id goes onto
            // ActiveObject for the report.
            if (!list.BatchId.HasValue)
                ActiveObject.BinLabelBatchID = 1;
            else
                ActiveObject.BinLabelBatchID = list.BatchId;
        }
    }             
}
