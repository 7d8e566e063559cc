/*
 * Runs the transaction report, whose page has tabs and two checked lists: transaction types and
 * item types. The POST copies the editor values onto ActiveObject and turns the comma-separated
 * hidden fields into ChecksSaver lists on it. It then exports a Crystal .rpt file limited to the
 * current site and saves the report name, the first sequence and both type lists in Session.
 * OnCallback, TransType and ItemType read those Session values back, because their requests do not
 * carry the posted form. The GET clears the two type lists, so a new visit starts with nothing
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

using System.IO;

using DevExpress.Web.Mvc;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Ranger;
using Csla.WORMapper;
using PrireZa.Web.Base.UI.Controllers;
using static ValviVik.PrireZa.BOL.Managers.TransportManager;
using ValviVik.PrireZa.BOL.Util;

namespace AdvantageWeb.Controllers.Reports
{
    public class TransactionReportController : ReportController
    {
        /// <summary>
        /// Static, so the tab index last set by OnCallback is kept across requests and controller
        /// instances.
        /// </summary>
        static String _tabIndex = "0";  
        [HttpGet, Authorize]
        [LicenseSecurity]
        public ActionResult Transaction(string id)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            ViewData.Model = ActiveObject;
            // While these are null, TransType and ItemType pass null to their partials, until a
            // POST stores a selection.
            Session["TransReportTransTypes"] = null;
            Session["TransReportItemTypes"] = null;

            return View();
        }
    
        public ActionResult OnCallback()
        {
            // Records the active tab index sent with the callback request.
            _tabIndex = Request.Params["ActiveTabIndex"].ToString();

            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // The callback has no posted form, so the name and first sequence saved by the POST
            // are reused. Both are null before any POST in this session.
            ViewData["RptFriendlyName"] = Session["TransReportName"] as String;
            ViewData["Sequence1"] = Session["TransReportSequence1"] as String;

            return PartialView("TransReportTabControl", ActiveObject);
        }
        
        [HttpPost, ActionName("Transaction")]
        public ActionResult Transaction(FormCollection form)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            string reportname = EditorExtension.GetValue<String>("ReportFileName");
            var rpt = ValviVik.PrireZa.Data.Reports.GetFirst("ReportName={0} and ReportSectionId={1}", string.Empty, reportname, ActiveObject.SectionId);

            if (rpt != null && !String.IsNullOrEmpty(rpt.ReportFilename))
            {
                SetRangerBO(ActiveObject, RptDlg.TransactionReport);
                SelData.LoadForSection(ActiveObject.SectionId);
                // Convert.ToInt32 gives 0 for a null editor value and throws on non-numeric text.
                // The same holds for GaugeType and WoTransConsignment below.
                ActiveObject.Consignment = Convert.ToInt32(EditorExtension.GetValue<String>("Consignment"));
                ActiveObject.DateSelectionLabel = EditorExtension.GetValue<String>("DateSelectionLabel");
                string choice = EditorExtension.GetValue<String>("DateSelectionType");
                // Any choice other than "Specify" is turned into dates by GetDatesFromTo; only
                // "Specify" reads the DateFrom and DateTo editors.
                if (choice != "Specify") { GetDatesFromTo(choice); }
                else
                {
                    ActiveObject.DateFrom = EditorExtension.GetValue<DateTime?>("DateFrom");
                    ActiveObject.DateTo = EditorExtension.GetValue<DateTime?>("DateTo");
                }
                ActiveObject.GaugeType = Convert.ToInt32(EditorExtension.GetValue<String>("GaugeType"));
                ActiveObject.WoTransConsignment = Convert.ToInt32(EditorExtension.GetValue<String>("WoTransConsignment"));

                ActiveObject.Sequence1 = SelData.DataNameFromLabel(EditorExtension.GetValue<String>("Sequence1"));
                ActiveObject.From = EditorExtension.GetValue<String>("From");
                ActiveObject.To = EditorExtension.GetValue<String>("To");
                ActiveObject.Sequence2 = SelData.DataNameFromLabel(EditorExtension.GetValue<String>("Sequence2"));
                ActiveObject.Sequence3 = SelData.DataNameFromLabel(EditorExtension.GetValue<String>("Sequence3"));
                ActiveObject.Sequence4 = SelData.DataNameFromLabel(EditorExtension.GetValue<String>("Sequence4"));
                ActiveObject.Ascending1 = Convert.ToBoolean(EditorExtension.GetValue<String>("Ascending1"));
                ActiveObject.Ascending2 = Convert.ToBoolean(EditorExtension.GetValue<String>("Ascending2"));
                ActiveObject.Ascending3 = Convert.ToBoolean(EditorExtension.GetValue<String>("Ascending3"));
                ActiveObject.Ascending4 = Convert.ToBoolean(EditorExtension.GetValue<String>("Ascending4"));
                ActiveObject.FreeFormCrystal = EditorExtension.GetValue<String>("FreeFormCrystal");
                ActiveObject.FreeFormLabel = EditorExtension.GetValue<String>("FreeFormLabel");
                // SelectionList is emptied on every post, and the two type lists are then refilled
                // from the hidden fields.
                ActiveObject.SelectionList.Clear();
                // The hidden fields hold the checked codes separated by commas, for example "A,B"
                // for transaction types.
                SetTransTypes(form["hiddenFieldtranstypes"], ActiveObject);
                SetItemTypes(form["hiddenFielditemtypes"], ActiveObject);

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

                        // Doubled braces escape string.Format, so SiteID 7 gives
                        // {CRIB.SITEID}='7', and the report only covers the current site.
                        rptReq.DataRestriction = string.Format("{{CRIB.SITEID}}='{0}'", SiteID);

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
            // The cleaned name goes both to ViewData for this response and to Session for later
            // callbacks.
            _reportname = form["RptFriendlyName"].Replace(",", "");
            Session["TransReportName"] = _reportname;
            String seq1 = EditorExtension.GetValue<String>("Sequence1");
            Session["TransReportSequence1"] = seq1;
            ViewData["RptFriendlyName"] = _reportname;
            ViewData["Sequence1"] = seq1;
            ViewData["Sequence2"] = EditorExtension.GetValue<String>("Sequence2");
            ViewData["Sequence3"] = EditorExtension.GetValue<String>("Sequence3");
            ViewData["Sequence4"] = EditorExtension.GetValue<String>("Sequence4");

            // Stored raw, so that TransType and ItemType can give their partial views the same
            // checked codes.
            Session["TransReportTransTypes"] = form["hiddenFieldtranstypes"];
            Session["TransReportItemTypes"] = form["hiddenFielditemtypes"];

            Session["UsePdf"] = EditorExtension.GetValue<string>("cbUsePdf");

            return View();
        }

        private void SetItemTypes(string itemtypes, RangerBO ranger)
        {
            // Records whether the list was already on the RangerBO, which decides at the end
            // whether it must be added.
            bool exists = false;
            ChecksSaver list = null;

            list = ranger.GetChecksList("ItemTypes");

            if (list != null)
                exists = true;
            else
                list = ChecksSaver.Create("ItemTypes", "Inventry.ItemType", "Item Type", enumListKeyType.Int, enumKVUse.ItemType);

            // Clearing before the refill means the list holds only this post's choices, even when
            // it is reused.
            list.Checks.Clear();

            // An empty string or a trailing comma yields empty entries, which are skipped; for
            // example "3,5," gives 3 and 5.
            string[] strings = itemtypes.Split(',');

            foreach (var strIT in strings)
            {
                if (!String.IsNullOrEmpty(strIT))
                {
                    // Posted text is matched by value in ItemTypeList. The stored check uses the
                    // pair's key and value as strings, and text with no match is dropped.
                    var pair = ItemTypeList.GetList().GetItemByValue(strIT);
                    if (pair != null)
                        list.Checks.Add(pair.Key.ToString(), pair.Value.ToString());
                }
            }

            // Only a newly created list is added; an existing one was taken from the RangerBO
            // itself.
            if (!exists)
                ranger.AddChecksList(list);
        }

        private void SetTransTypes(string trantypes, RangerBO ranger)
        {
            bool exists = false;
            ChecksSaver list = null;

            list = ranger.GetChecksList("TransTypes");

            // When the RangerBO has no TransTypes list yet, a new one is made with VarChar keys,
            // because the posted codes are stored as text. Item types use Int keys instead.
            if (list != null)
                exists = true;
            else
                list = ChecksSaver.Create("TransTypes", "Trans.TypeDescription", "Transaction", enumListKeyType.VarChar, enumKVUse.TransType);

            list.Checks.Clear();

            string[] strings = trantypes.Split(',');

            foreach (var strTran in strings)
            {
                if (!String.IsNullOrEmpty(strTran))
                {
                    // The posted code itself becomes the key and its description the value. Codes
                    // for which no description is found are skipped.
                    string desc = TransTypeList.GetDescription(strTran);
                    if (desc != null)
                        list.Checks.Add(strTran, desc);
                }
            }

            if (!exists)
                ranger.AddChecksList(list);
        }

        public ActionResult TransType()
        {
            // Passes the last posted selection through TempData so the partial can check those
            // entries. It is null after a GET.
            TempData["TransTypes"] = Session["TransReportTransTypes"];

            // Fetches the full transaction type list through the generic base class's static
            // GetList.
            var list = Csla.WORMapper.WORMapperNameValueListBase<string, string, ValviVik.PrireZa.Data.TransType, ValviVik.PrireZa.Data.NameValueLists.TransTypeList>.GetList();

            return PartialView("TransType", list);
        }

        public ActionResult ItemType()
        {
            TempData["ItemTypes"] = Session["TransReportItemTypes"];

            // This is the same list that SetItemTypes matches the posted values against.
            var list = ItemTypeList.GetList();

            return PartialView("ItemType", list);
        }
    }
}
