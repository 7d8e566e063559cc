/*
 * Serves the partial views of a report-options dialog and keeps the report being edited as one
 * RangerBO in session. Nearly every action first calls GetSelectedReport when ActiveObject is
 * null. That call resolves the section id from the query string, route data or session. It reuses
 * the session object when its SectionId matches, and otherwise creates a new one. Lookup actions
 * load the section's selection data, pick one entry by label, and return DevExpress grid settings
 * plus a lookup list. Criteria actions edit ActiveObject.AdditionalCriteria by row index, and date
 * actions turn a selection string into DateFrom and DateTo on that same object.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Mvc;
using System.Collections;
using System.Collections.Generic;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;
using System.Linq;
using DevExpress.Web.Mvc;
using ValviVik.PrireZa.Util;
using System.Globalization;
using System.IO;
using System.Web.UI;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace PrireZa.Web.Base.UI.Controllers
{
    // Inside the namespace, so that it is found before the namespace PrireZa.Web.Base.Resources.
    using Resources = ValviVik.PrireZa.BOL.Properties.Resources;

    /// <summary>
    /// With MVC's usual one-controller-per-request model, _active and the SelData lists start fresh
    /// on every request. Only what the ActiveObject setter writes to Session[SESSION_KEY] carries
    /// the report from one callback to the next.
    /// </summary>
    public class ReportController : BaseController
    {
        public static string _reportname;          

        /// <summary>
        /// Recomputed on every read, so each use re-queries the request. The query string id wins,
        /// then the route value Id, then the SectionId of the RangerBO already in session. With
        /// none of them it yields an empty string, which makes GetSelectedObject return null.
        /// </summary>
        public string ObjectId
        {
            get
            {
                string detailObjectId = string.Empty;

                // Request.QueryString lookups ignore case, so the test on "Id" and the read of
                // "id" hit the same key. Without a query value, UrlDecode(null) returns null and
                // the route value is used instead. For example, a route value of 19 with no query
                // string gives "19".
                if (Request.QueryString["Id"] != null || RouteData.Values.ContainsKey("Id"))
                {
                    detailObjectId = Server.UrlDecode(Request.QueryString["id"]) != null ?
                        Server.UrlDecode(Request.QueryString["id"]) :
                        Server.UrlDecode(RouteData.Values["Id"].ToString());
                }
                else if (Session[SESSION_KEY] != null)
                {
                    // This fallback lets later callbacks that carry no id stay on the report
                    // section already held in session.
                    RangerBO rangerbo = Session[SESSION_KEY] as RangerBO;
                    detailObjectId = rangerbo.SectionId.ToString();                    
                }

                return detailObjectId;
            }
        }

        /// <summary>
        /// Holds every selection row of the section after LoadForSection. Sequence splits it into
        /// the two lists below, and the lookup actions search it by LabelName.
        /// </summary>
        private ValviVik.PrireZa.BOL.Ranger.SelDataClass _selData = new ValviVik.PrireZa.BOL.Ranger.SelDataClass();
        public SelDataClass SelData
        {
            get { return _selData; }
        }
        /// <summary>
        /// Filled by Sequence with a blank entry first, then every sortable row; this list is the
        /// model for the SequenceN views.
        /// </summary>
        private ValviVik.PrireZa.BOL.Ranger.SelDataClass _selDataCanSequence = new ValviVik.PrireZa.BOL.Ranger.SelDataClass();
        internal SelDataClass SelDataCanSequence
        {
            get { return _selDataCanSequence; }
        }
        /// <summary>
        /// Filled by Sequence with every row whose Type is not TYPE_SEL, and exposed through
        /// SelDataCanSelect.
        /// </summary>
        private ValviVik.PrireZa.BOL.Ranger.SelDataClass _selDataCanSelect = new ValviVik.PrireZa.BOL.Ranger.SelDataClass();
        internal SelDataClass SelDataCanSelect
        {
            get { return _selDataCanSelect; }
        }
        /// <summary>
        /// Lazily created by the getter below and replaceable through the setter.
        /// </summary>
        private DateDataClass _dateData = null;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateDataClass DateData
        {
            get
            {
                // The instance is loaded for a section only if ActiveObject is already set at
                // first read. A read made before that caches an empty DateDataClass until the
                // setter replaces it.
                if (_dateData == null)
                {
                    _dateData = new DateDataClass();
                    if (ActiveObject != null)
                        _dateData.LoadForSection(ActiveObject.SectionId);
                }
                return _dateData;
            }
            set { _dateData = value; }
        }

        /// <summary>
        /// The entry point used by every action to make sure a report object exists before touching
        /// ActiveObject.
        /// </summary>
        public RangerBO GetSelectedReport()
        {
            return GetSelectedObject();
        }

        private RangerBO _active = null;
        /// <summary>
        /// The report being edited in this request, mirrored into session so the next request can
        /// find it again.
        /// </summary>
        protected RangerBO ActiveObject
        {
            get { return _active; }
            set
            {
                // The session is written only when the reference changes, so reassigning the same
                // instance does nothing. Assigning null clears the session entry.
                if (!object.ReferenceEquals(_active, value))
                {
                    Session[SESSION_KEY] = value;
                    _active = value;
                }
            }
        }

        /// <summary>
        /// Returns the session object when its SectionId text equals ObjectId, which keeps its
        /// criteria and dates. Otherwise it builds a fresh one for that section. For example, if
        /// ObjectId is "22" and the session holds section 19, a new object with SectionId 22 and
        /// RDLG_Issues replaces it. An empty ObjectId leaves rangerBO null.
        /// </summary>
        public RangerBO GetSelectedObject()
        {
            RangerBO rangerBO = null;
            if (!string.IsNullOrEmpty(ObjectId))
            {
                rangerBO = GetExistingObjectFromSession(ObjectId);

                if (rangerBO == null)
                {
                    rangerBO = RangerBO.Create();
                    // Convert.ToInt32 throws FormatException for an id that is not a whole number,
                    // so only numeric ids reach this point.
                    rangerBO.SectionId = Convert.ToInt32(ObjectId);

                    // SetRangerBO puts the new object into ActiveObject, and therefore into
                    // session, before the dialog type is attached to it.
                    SetRangerBO(rangerBO, GetRptDlg(ObjectId));
                }
            }
            // Runs on both paths. When ObjectId is empty this stores null and removes the report
            // from session.
            ActiveObject = rangerBO;
            return rangerBO;
        }

        public void SetBaseRangerBO(RangerBO therangerbo)
        {
            ActiveObject = therangerbo;
            // Called after the assignment, so the notification runs on the object that is now in
            // session.
            ActiveObject.ReportListChanged();
        }

        public void SetRangerBO(RangerBO rangerBO)
        {
            SetBaseRangerBO(rangerBO);
        }

        public void SetRangerBO(RangerBO rangerBO, ValviVik.PrireZa.Data.Ranger.RptDlg rptDlg)
        {
            // This must come first, because SetReportDialog writes to ActiveObject and needs the
            // new object already in place.
            SetBaseRangerBO(rangerBO);

            SetReportDialog(rptDlg);
        }

        private void SetReportDialog(ValviVik.PrireZa.Data.Ranger.RptDlg rptDlg)
        {
            ActiveObject.RptDialog = rptDlg;
        }

        private RangerBO GetNewObjectFromSession()
        {
            RangerBO rangerBO = Session[SESSION_KEY] as RangerBO;
            if (rangerBO != null && rangerBO.IsNew)
                return rangerBO;
            else
                return null;
        }

        private RangerBO GetExistingObjectFromSession(object key)
        {
            RangerBO rangerBO = Session[SESSION_KEY] as RangerBO;
            // Matches by text, not by number: a key of "22" matches SectionId 22, but "022" does
            // not, so a new object would be created.
            if (rangerBO != null && object.Equals(rangerBO.SectionId.ToString(), key))
                return rangerBO;
            else
                return null;
        }             
  
        public virtual void OnCreateObject<T>(T newObject) where T : TransactionableObject<T>
        {    }

        /// <summary>
        /// Renders the report list of the active section, filtered for the current employee found
        /// by UserID.
        /// </summary>
        public ActionResult ReportName()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            ValviVik.PrireZa.Data.ReportSection rs =ValviVik.PrireZa.Data.ReportSection.Get(ActiveObject.SectionId);
            EMPLOYEE employee = EMPLOYEE.Get(UserID);

            // The as-cast yields null when the returned list does not implement IList, and the
            // view then receives a null model.
            var rptList = rs.GetEmployeeFilteredReportList(employee) as IList;
            return PartialView(rptList);            
        }

        /// <summary>
        /// Maps a section id string to its report dialog type. Any id not listed here, such as "7",
        /// falls to RDLG_Default.
        /// </summary>
        private ValviVik.PrireZa.Data.Ranger.RptDlg GetRptDlg(string ObjectId)
        {
            switch(ObjectId)
            {
                case "22":
                    return ValviVik.PrireZa.Data.Ranger.RptDlg.RDLG_Issues;                    
                case "19":
                    return ValviVik.PrireZa.Data.Ranger.RptDlg.RDLG_SearchTrends;                  
                case "37":
                    return ValviVik.PrireZa.Data.Ranger.RptDlg.RDLG_ReportSource;                        
                case "12":
                    return ValviVik.PrireZa.Data.Ranger.RptDlg.RDLG_CPRDetail;                        
                case "5":
                    return ValviVik.PrireZa.Data.Ranger.RptDlg.RDLG_All;
                default:
                    return ValviVik.PrireZa.Data.Ranger.RptDlg.RDLG_Default;
            }
        }

        /// <summary>
        /// Renders the sort from/to panel and passes ViewData["ReportDisableSort"] when the chosen
        /// report is found for the active section.
        /// </summary>
        public ActionResult SequenceFromTo()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // Request.Params combines query string, form, cookie and server values. The literal
            // text "null" is treated as no report chosen.
            string sReport = Request.Params["Report"].ToString();
            if (sReport != "null")
            {
                // The first argument is a filter whose {0} and {1} are filled from the report name
                // and the section id; the empty second argument means no ordering.
                ValviVik.PrireZa.Data.Reports reports = ValviVik.PrireZa.Data.Reports.GetFirst("ReportName={0} and ReportSectionId={1}", string.Empty, sReport, ActiveObject.SectionId);
                if (reports != null)
                {
                    ViewData["ReportDisableSort"] = reports.ReportDisableSort;
                }
            }
            return PartialView("SequenceFromTo", ActiveObject);
        }

        /// <summary>
        /// Seq selects the view: Seq "1" renders "Sequence1". The same list is used for every
        /// sequence slot.
        /// </summary>
        public ActionResult Sequence()
        {
            string seq = Request.Params["Seq"].ToString();
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            IList resultList = null;

            if (ActiveObject != null)
            {
                // The lists are cleared before they are refilled, so building them twice on one
                // instance does not duplicate entries.
                _selDataCanSelect.Clear();
                _selDataCanSequence.Clear();
                 _selData.LoadForSection(ActiveObject.SectionId);

                // The blank entry sits at index 0 so the drop-down offers an empty choice before
                // the real fields.
                _selDataCanSequence.Add(new RangerSelectionData());

                // The two tests are independent, so one row can land in both lists. A row goes to
                // the sequence list only if it has a sort direction other than RSORT_NONE and its
                // label does not begin with "Purchasing Site".
                foreach (RangerSelectionData data in _selData)
                {
                    if (data.Type != RType.TYPE_SEL)
                        _selDataCanSelect.Add(data);
                    if (data.Dir != RSort.RSORT_NONE && !(data.LabelName.StartsWith("Purchasing Site")))
                        _selDataCanSequence.Add(data);
                }

                resultList = _selDataCanSequence;
            }

            return PartialView("Sequence" + seq, resultList);
        }

        /// <summary>
        /// Builds the lookup grid for the From box. The "selection" parameter is the label of the
        /// field chosen in Sequence1, because the grid's BeginCallback sends that text.
        /// </summary>
        public ActionResult From()
        {
            IList resultList = null;

            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // Loaded on every call, because each callback runs on a fresh controller and _selData
            // would otherwise be empty.
            _selData.LoadForSection(ActiveObject.SectionId);

            string sel = Request.Params["selection"].ToString();
            if (!string.IsNullOrEmpty(sel))
            {
                // This is an exact, case-sensitive match on LabelName.
                RangerSelectionData selection = _selData.FirstOrDefault(x => x.LabelName.Equals(sel));
                // The entity type comes from the selection's lookup table name. When no type is
                // found, neither grid settings nor a list is produced, and the view gets a null
                // model.
                Type lookupType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(selection.LuTable);

                if (lookupType != null)
                {
                    ViewData["GridSettings"] = GetFromGridSettings(selection);

                    // The lookup rows are restricted by the selection's own filter for the current
                    // SiteID.
                    string filter = selection.GetFilter(SiteID);
                    resultList = ObjectListFactory.GetLookupList(lookupType, filter);
                }
            }
            return PartialView("From", resultList);
        }

        /// <summary>
        /// Same grid as GetFromGridSettings, except it is named gvFromAC (its row click reads that
        /// grid's keys) and the callbacks go to AdditonalCriteriaFrom. That spelling must match the
        /// action name for paging and filtering callbacks to reach it.
        /// </summary>
        private GridViewSettings GetFromACGridSettings(RangerSelectionData selection)
        {
            // Differs from GetFromGridSettings only in the grid name, the callback action and the
            // grid read in RowClick.
            GridViewSettings settings = new GridViewSettings();
            settings.Name = "gvFromAC";
            settings.CallbackRouteValues = new { Controller = "Report", Action = "AdditonalCriteriaFrom" };
            settings.Width = System.Web.UI.WebControls.Unit.Percentage(100);

            settings.Styles.AlternatingRow.BackColor = System.Drawing.SystemColors.Control;

            settings.SettingsBehavior.ColumnResizeMode = DevExpress.Web.ASPxGridView.ColumnResizeMode.Control;
            settings.Settings.ShowFilterRow = true;
            settings.Settings.ShowGroupPanel = true;
            settings.Settings.ShowHorizontalScrollBar = true;
            settings.SettingsPager.FirstPageButton.Visible = true;
            settings.SettingsPager.LastPageButton.Visible = true;
            settings.SettingsBehavior.EnableRowHotTrack = true;

            settings.HtmlDataCellPrepared += (sender, e) => Templates.GridViewTemplate.SetStyle(e.Cell);

            // AdditonalCriteriaFrom splits this text on ';' and uses the last piece, so a plain
            // label with no ';' passes through unchanged.
            settings.ClientSideEvents.BeginCallback = "function(s, e) { e.customArgs['selection'] = Sequence1.GetText(); }";
            settings.ClientSideEvents.RowClick = "function RowClickHandler(s, e) { From.SetText(gvFromAC.cpKeyValues[e.visibleIndex]); popupFrom.Hide();}";

            settings.CustomJSProperties = (sender, e) =>
            {
                if (selection != null)
                {
                    MVCxGridView grid = sender as MVCxGridView;
                    if (grid.Columns.Count > 0)
                    {
                        object[] cpArrInts = new object[grid.VisibleRowCount];
                        object[] cpArrTexts = new object[grid.VisibleRowCount];

                        string[] columns = selection.LuColumns.Split(',');
                        string col = selection.LuColumn;
                        if (col == "ID")
                            col = "Id";
                        string label = columns[0];

                        int StartIndx = grid.VisibleStartIndex;
                        int EndIndx = (grid.VisibleStartIndex + grid.SettingsPager.PageSize);
                        EndIndx = (EndIndx > grid.VisibleRowCount) ? grid.VisibleRowCount : EndIndx;
                        if (!string.IsNullOrEmpty(label))
                        {
                            for (int i = StartIndx; i < EndIndx; i++)
                            {
                                cpArrInts[i] = grid.GetRowValues(i, label);
                                cpArrTexts[i] = grid.GetRowValues(i, col);
                            }
                            e.Properties["cpKeyValues"] = cpArrInts;
                            e.Properties["cpKeyValues"] = cpArrTexts;
                        }
                    }
                }
            };
            string[] cols = selection.LuColumns.Split(',');
            foreach (string c in cols)
            {
                settings.Columns.Add(c);
            }
            return settings;
        }

        /// <summary>
        /// Builds the DevExpress grid shown in the From popup. The name gvFrom must match the
        /// client script in RowClick. The callback route must point back to From, so that paging
        /// and filtering rebuild the same lookup.
        /// </summary>
        private GridViewSettings GetFromGridSettings(RangerSelectionData selection)
        {
            GridViewSettings settings = new GridViewSettings();
            settings.Name = "gvFrom";
            settings.CallbackRouteValues = new { Controller = "Report", Action = "From" };
            settings.Width = System.Web.UI.WebControls.Unit.Percentage(100);

            settings.Styles.AlternatingRow.BackColor = System.Drawing.SystemColors.Control;

            settings.SettingsBehavior.ColumnResizeMode = DevExpress.Web.ASPxGridView.ColumnResizeMode.Control;
            settings.Settings.ShowFilterRow = true;
            settings.Settings.ShowGroupPanel = true;
            settings.Settings.ShowHorizontalScrollBar = true;
            settings.SettingsPager.FirstPageButton.Visible = true;
            settings.SettingsPager.LastPageButton.Visible = true;
            settings.SettingsBehavior.EnableRowHotTrack = true;

            settings.HtmlDataCellPrepared += (sender, e) => Templates.GridViewTemplate.SetStyle(e.Cell);

            // Every paging or filtering callback re-sends Sequence1's current text as "selection",
            // which From needs to find the lookup again.
            settings.ClientSideEvents.BeginCallback = "function(s, e) { e.customArgs['selection'] = Sequence1.GetText(); }";
            // A clicked row copies the value stored at its visible index into the From editor and
            // closes popupFrom. This only works if the values for that page were published in
            // cpKeyValues.
            settings.ClientSideEvents.RowClick = "function RowClickHandler(s, e) { From.SetText(gvFrom.cpKeyValues[e.visibleIndex]); popupFrom.Hide();}";

            // Runs on each render and publishes the lookup values of the visible page to the
            // client as the cp-prefixed property cpKeyValues.
            settings.CustomJSProperties = (sender, e) =>
            {
                if (selection != null)
                {
                    MVCxGridView grid = sender as MVCxGridView;
                    if (grid.Columns.Count > 0)
                    {
                        // The arrays are sized to all visible rows but filled only for the current
                        // page, so their indexes equal e.visibleIndex on the client.
                        object[] cpArrInts = new object[grid.VisibleRowCount];
                        object[] cpArrTexts = new object[grid.VisibleRowCount];

                        // LuColumns is a comma list such as "Code,Name"; its first name is the
                        // label column, and LuColumn names the value column.
                        string[] columns = selection.LuColumns.Split(',');
                        string col = selection.LuColumn;
                        // The column name "ID" is rewritten to "Id" so that GetRowValues uses the
                        // same field name as the grid column.
                        if (col == "ID")
                            col = "Id";
                        string label = columns[0];

                        int StartIndx = grid.VisibleStartIndex;
                        int EndIndx = (grid.VisibleStartIndex + grid.SettingsPager.PageSize);
                        // The end index is clamped to the row count. For example, with page size
                        // 10, a start of 20 and 25 rows, it becomes min(30, 25) = 25, so rows 20
                        // to 24 are read.
                        EndIndx = (EndIndx > grid.VisibleRowCount) ? grid.VisibleRowCount : EndIndx;
                        if (!string.IsNullOrEmpty(label))
                        {
                            for (int i = StartIndx; i < EndIndx; i++)
                            {
                                cpArrInts[i] = grid.GetRowValues(i, label);
                                cpArrTexts[i] = grid.GetRowValues(i, col);
                            }
                            e.Properties["cpKeyValues"] = cpArrInts;
                            e.Properties["cpKeyValues"] = cpArrTexts;
                        }
                    }
                }
            };
            // Each name in LuColumns becomes a grid column in listed order; "Code,Name" gives two
            // columns.
            string[] cols = selection.LuColumns.Split(',');
            foreach (string c in cols)
            {
                settings.Columns.Add(c);
            }
            return settings;
        }

        /// <summary>
        /// Mirror of From for the To box: same selection lookup, with GetToGridSettings and the
        /// "To" view.
        /// </summary>
        public ActionResult To()
        {
            IList resultList = null;

            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // Reloaded per call for the same reason as in From.
            _selData.LoadForSection(ActiveObject.SectionId);

            string sel = Request.Params["selection"].ToString();
            if (!string.IsNullOrEmpty(sel))
            {
                RangerSelectionData selection = _selData.FirstOrDefault(x => x.LabelName.Equals(sel));
                Type lookupType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(selection.LuTable);

                if (lookupType != null)
                {
                    ViewData["GridSettings"] = GetToGridSettings(selection);

                    string filter = selection.GetFilter(SiteID);
                    resultList = ObjectListFactory.GetLookupList(lookupType, filter);
                }
            }
            return PartialView("To", resultList);
        }

        /// <summary>
        /// Same grid as GetToGridSettings, but named gvToAC with callbacks to AdditonalCriteriaTo.
        /// That spelling must match the action name for callbacks to reach it.
        /// </summary>
        private GridViewSettings GetToACGridSettings(RangerSelectionData selection)
        {
            GridViewSettings settings = new GridViewSettings();
            settings.Name = "gvToAC";
            settings.CallbackRouteValues = new { Controller = "Report", Action = "AdditonalCriteriaTo" };
            settings.Width = System.Web.UI.WebControls.Unit.Percentage(100);

            settings.Styles.AlternatingRow.BackColor = System.Drawing.SystemColors.Control;

            settings.SettingsBehavior.ColumnResizeMode = DevExpress.Web.ASPxGridView.ColumnResizeMode.Control;
            settings.Settings.ShowFilterRow = true;
            settings.Settings.ShowGroupPanel = true;
            settings.Settings.ShowHorizontalScrollBar = true;
            settings.SettingsPager.FirstPageButton.Visible = true;
            settings.SettingsPager.LastPageButton.Visible = true;
            settings.SettingsBehavior.EnableRowHotTrack = true;

            settings.HtmlDataCellPrepared += (sender, e) => Templates.GridViewTemplate.SetStyle(e.Cell);

            settings.ClientSideEvents.BeginCallback = "function(s, e) { e.customArgs['selection'] = Sequence1.GetText(); }";
            // This click handler fills the To editor and closes popupTo, reading keys from gvToAC
            // rather than gvTo.
            settings.ClientSideEvents.RowClick = "function RowClickHandler(s, e) { To.SetText(gvToAC.cpKeyValues[e.visibleIndex]); popupTo.Hide();}";

            settings.CustomJSProperties = (sender, e) =>
            {
                if (selection != null)
                {
                    MVCxGridView grid = sender as MVCxGridView;

                    if (grid.Columns.Count > 0)
                    {
                        object[] cpArrInts = new object[grid.VisibleRowCount];
                        object[] cpArrTexts = new object[grid.VisibleRowCount];

                        string[] columns = selection.LuColumns.Split(',');
                        string col = selection.LuColumn;
                        if (col == "ID")
                            col = "Id";
                        string label = columns[0];

                        int StartIndx = grid.VisibleStartIndex;
                        int EndIndx = (grid.VisibleStartIndex + grid.SettingsPager.PageSize);
                        EndIndx = (EndIndx > grid.VisibleRowCount) ? grid.VisibleRowCount : EndIndx;
                        if (!string.IsNullOrEmpty(label))
                        {
                            for (int i = StartIndx; i < EndIndx; i++)
                            {
                                cpArrInts[i] = grid.GetRowValues(i, label);
                                cpArrTexts[i] = grid.GetRowValues(i, col);
                            }
                            e.Properties["cpKeyValues"] = cpArrInts;
                            e.Properties["cpKeyValues"] = cpArrTexts;
                        }
                    }
                }
            };

            string[] cols = selection.LuColumns.Split(',');
            foreach (string c in cols)
            {
                settings.Columns.Add(c);
            }
            return settings;
        }

        /// <summary>
        /// Builds the DevExpress grid shown in the To popup. The name gvTo and the callback route
        /// to To play the same roles as gvFrom and From do for the From popup.
        /// </summary>
        private GridViewSettings GetToGridSettings(RangerSelectionData selection)
        {
            GridViewSettings settings = new GridViewSettings();
            settings.Name = "gvTo";
            settings.CallbackRouteValues = new { Controller = "Report", Action = "To" };
            settings.Width = System.Web.UI.WebControls.Unit.Percentage(100);

            settings.Styles.AlternatingRow.BackColor = System.Drawing.SystemColors.Control;

            settings.SettingsBehavior.ColumnResizeMode = DevExpress.Web.ASPxGridView.ColumnResizeMode.Control;
            settings.Settings.ShowFilterRow = true;
            settings.Settings.ShowGroupPanel = true;
            settings.Settings.ShowHorizontalScrollBar = true;
            settings.SettingsPager.FirstPageButton.Visible = true;
            settings.SettingsPager.LastPageButton.Visible = true;
            settings.SettingsBehavior.EnableRowHotTrack = true;

            settings.HtmlDataCellPrepared += (sender, e) => Templates.GridViewTemplate.SetStyle(e.Cell);

            settings.ClientSideEvents.BeginCallback = "function(s, e) { e.customArgs['selection'] = Sequence1.GetText(); }";
            // The click handler writes into the To editor and hides popupTo. The values come from
            // the cpKeyValues array published below.
            settings.ClientSideEvents.RowClick = "function RowClickHandler(s, e) { To.SetText(gvTo.cpKeyValues[e.visibleIndex]); popupTo.Hide();}";

            settings.CustomJSProperties = (sender, e) =>
            {
                if (selection != null)
                {
                    MVCxGridView grid = sender as MVCxGridView;

                    if (grid.Columns.Count > 0)
                    {
                        object[] cpArrInts = new object[grid.VisibleRowCount];
                        object[] cpArrTexts = new object[grid.VisibleRowCount];

                        string[] columns = selection.LuColumns.Split(',');
                        string col = selection.LuColumn;
                        if (col == "ID")
                            col = "Id";
                        string label = columns[0];

                        int StartIndx = grid.VisibleStartIndex;
                        int EndIndx = (grid.VisibleStartIndex + grid.SettingsPager.PageSize);
                        // This uses the same page clamp as the From grid: start plus page size,
                        // capped at VisibleRowCount.
                        EndIndx = (EndIndx > grid.VisibleRowCount) ? grid.VisibleRowCount : EndIndx;
                        if (!string.IsNullOrEmpty(label))
                        {
                            for (int i = StartIndx; i < EndIndx; i++)
                            {
                                cpArrInts[i] = grid.GetRowValues(i, label);
                                cpArrTexts[i] = grid.GetRowValues(i, col);
                            }
                            e.Properties["cpKeyValues"] = cpArrInts;
                            e.Properties["cpKeyValues"] = cpArrTexts;
                        }
                    }
                }
            };

            string[] cols = selection.LuColumns.Split(',');
            foreach(string c in cols)
            {
                settings.Columns.Add(c);
            }
            return settings;
        }

        /// <summary>
        /// Sets DateFrom and DateTo on the active report from the radio-button text in
        /// DateSelectionType, then renders the report. A missing parameter leaves both dates
        /// unchanged.
        /// </summary>
        public ActionResult DatesFromTo()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // Must be the selected report from the radio button menu
            string selectedReport = Request.Params["DateSelectionType"];
            if (selectedReport != null)
            {
                // Comparisons use exact string equality against resource text, so the client must
                // send the same localized strings.
                if (selectedReport == Resources.IDS_SPECIFY)
                {
                    // This is a dummy item used to trigger the context menu
                }
                else if (selectedReport == Resources.IDS_WEEKS + " 4")
                {
                    // This is the IDS_WEEKS text followed by " 4": there is no start date, and the
                    // end is today plus 28 days.
                    ActiveObject.DateFrom = null;
                    ActiveObject.DateTo = System.DateTime.Today.AddDays(28);
                }
                else if (selectedReport == Resources.IDS_WEEKS)
                {
                    ActiveObject.DateFrom = null;
                    // With Weeks null, the end date is cleared; otherwise it is today plus Weeks ×
                    // 7 days, so Weeks 3 gives today plus 21.
                    if (ActiveObject.Weeks == null)
                        ActiveObject.DateTo = null;
                    else
                        ActiveObject.DateTo = System.DateTime.Today.AddDays((int)(ActiveObject.Weeks * 7));
                }
                else if (selectedReport == Resources.IDS_YESTERDAY)
                {
                    // Open-ended from yesterday: only the start is set.
                    ActiveObject.DateFrom = System.DateTime.Today.AddDays(-1);
                    ActiveObject.DateTo = null;
                }
                else if (selectedReport == Resources.IDS_TODAY)
                {
                    ActiveObject.DateFrom = System.DateTime.Today;
                    ActiveObject.DateTo = null;
                }
                else if (selectedReport == Resources.IDS_PREVIOUS3DAYS)
                {
                    // Covers the three days before today, ending yesterday; today itself is
                    // excluded.
                    ActiveObject.DateFrom = System.DateTime.Today.AddDays(-3);
                    ActiveObject.DateTo = System.DateTime.Today.AddDays(-1);
                }
                else if (selectedReport == Resources.IDS_LASTWEEK)
                {
                    // Covers seven days ending yesterday, not a calendar week.
                    ActiveObject.DateFrom = System.DateTime.Today.AddDays(-7);
                    ActiveObject.DateTo = System.DateTime.Today.AddDays(-1);
                }
                else if (selectedReport == Resources.IDS_THISMONTH)
                {
                    // The invariant culture's calendar is Gregorian, so day and month numbers mean
                    // the same whatever the request culture. The end date is the month's last day
                    // from DaysInMonth.
                    ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                    ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, DateTime.DaysInMonth(System.DateTime.Today.Year, System.DateTime.Today.Month), CultureInfo.InvariantCulture.Calendar);
                }
                else if (selectedReport == Resources.IDS_LASTMONTH)
                {
                    // Takes the first of this month and steps back one month; the end is then
                    // derived from that start, so the year rolls back in January. In a 30-day
                    // month, the result runs from day 1 to day 30 of the previous month.
                    ActiveObject.DateFrom = (new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar)).AddMonths(-1);
                    ActiveObject.DateTo = new DateTime(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month, DateTime.DaysInMonth(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month), CultureInfo.InvariantCulture.Calendar);
                }
                else if (selectedReport == Resources.IDS_THISYEAR)
                {
                    // Runs from January 1 to December 31 of the current year.
                    ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, 1, 1, CultureInfo.InvariantCulture.Calendar);
                    ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, 12, 31, CultureInfo.InvariantCulture.Calendar);
                }
                else if (selectedReport == Resources.IDS_LASTYEAR)
                {
                    // Both ends of the current year are shifted back one year.
                    ActiveObject.DateFrom = (new DateTime(System.DateTime.Today.Year, 1, 1, CultureInfo.InvariantCulture.Calendar)).AddYears(-1);
                    ActiveObject.DateTo = (new DateTime(System.DateTime.Today.Year, 12, 31, CultureInfo.InvariantCulture.Calendar)).AddYears(-1);
                }
                else if (selectedReport == Resources.IDS_THISSEMIMONTH)
                {
                    // The month is split at day 16: days 1 to 15 form the first half, and day 16
                    // to the month's end forms the second.
                    if (System.DateTime.Today.Day < 16)
                    {
                        ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                        ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 15, CultureInfo.InvariantCulture.Calendar);
                    }
                    else
                    {
                        ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 16, CultureInfo.InvariantCulture.Calendar);
                        ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, DateTime.DaysInMonth(System.DateTime.Today.Year, System.DateTime.Today.Month), CultureInfo.InvariantCulture.Calendar);
                    }
                }
                else if (selectedReport == Resources.IDS_LASTSEMIMONTH)
                {
                    if (System.DateTime.Today.Day < 16)
                    {
                        // In the first half, the last semi-month is the 16th of the previous month
                        // to that month's end. For example, on day 10 of a month following a
                        // 31-day month, the range is day 16 to day 31 of that previous month.
                        ActiveObject.DateFrom = (new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 16, CultureInfo.InvariantCulture.Calendar)).AddMonths(-1);
                        ActiveObject.DateTo = new DateTime(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month, DateTime.DaysInMonth(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month), CultureInfo.InvariantCulture.Calendar);
                    }
                    else
                    {
                        // In the second half, the last semi-month is days 1 to 15 of the current
                        // month.
                        ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                        ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 15, CultureInfo.InvariantCulture.Calendar);
                    }
                }
                else if (selectedReport.Length > 5)
                {
                    // Look for a Custom Date Range
                    CustomDateType customDateType = CustomDateType.GetFirst("TypeDescription = {0}", "", selectedReport.Substring(5));
                    // Text longer than five characters is read as a five-character prefix plus a
                    // custom type description. For example, "This Period" looks up the description
                    // "Period".
                    CustomDateRange customDateRange = null;
                    if (customDateType != null)
                    {
                        if (selectedReport.StartsWith("This "))
                        {
                            // With "This ", the earliest range of that type whose EndDate is today
                            // or later is picked, so it is the range containing or following
                            // today.
                            customDateRange = CustomDateRange.GetFirst("RangeType = {0} AND {1} <= EndDate", "EndDate ASC", customDateType.CustomDateTypeNo, DateTime.Today);
                        }
                        else if (selectedReport.StartsWith("Last "))
                        {
                            // With "Last ", the latest range whose EndDate is today or earlier is
                            // picked, which includes a range that ends today.
                            customDateRange = CustomDateRange.GetFirst("RangeType = {0} AND EndDate <= {1}", "EndDate DESC", customDateType.CustomDateTypeNo, DateTime.Today);
                        }
                    }

                    // if found custom date range to use
                    if (customDateRange != null)
                    {
                        ActiveObject.DateFrom = customDateRange.BeginDate;
                        ActiveObject.DateTo = customDateRange.EndDate;
                    }
                    else
                    {
                        // An unknown description, an unsupported prefix or no matching range
                        // clears both dates.
                        ActiveObject.DateFrom = null;
                        ActiveObject.DateTo = null;
                    }
                }
                else
                {
                    // Unrecognized text of five characters or fewer also clears both dates.
                    ActiveObject.DateFrom = null;
                    ActiveObject.DateTo = null;
                }
            }
            // The updated object is rendered, and it is already in session through ActiveObject.
            return PartialView(ActiveObject);
        }
        /// <summary>
        /// Renders the additional-criteria panel for the active report.
        /// </summary>
        public ActionResult AdditionalCriteria()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            return PartialView("AdditionalCriteria", ActiveObject);
        }
        public ActionResult AdditionalCriteriaGrid()
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();
            // The section id goes to the view through ViewData, which the grid partial reads;
            // every criteria action that renders _AdditionalCriteriaGrid sets it.
            ViewData["ReportSectionID"] = ActiveObject.SectionId;

            return PartialView("_AdditionalCriteriaGrid", ActiveObject.AdditionalCriteria);
        }
        /// <summary>
        /// Lookup grid for the From value of an additional-criteria row, built with
        /// GetFromACGridSettings.
        /// </summary>
        public ActionResult AdditonalCriteriaFrom()
        {

            IList resultList = null;

            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            _selData.LoadForSection(ActiveObject.SectionId);
            // Only the last ';'-separated piece is used as the label. For example, "a;b;Vendor"
            // gives "Vendor", and the literal "null" means nothing is chosen.
            string[] additionalcriteria = Request.Params["selection"].ToString().Split(';');
            string sel = additionalcriteria[additionalcriteria.Length - 1].ToString();
            if (!string.IsNullOrEmpty(sel) && sel !="null")
            {
                RangerSelectionData selection = _selData.FirstOrDefault(x => x.LabelName.Equals(sel));
                Type lookupType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(selection.LuTable);

                if (lookupType != null)
                {
                    ViewData["GridSettings"] = GetFromACGridSettings(selection);
    
                    string filter = selection.GetFilter(SiteID);
                    resultList = ObjectListFactory.GetLookupList(lookupType, filter);
                }
            }
            return PartialView("AdditonalCriteriaFrom", resultList);
        }
        /// <summary>
        /// Counterpart for the To value of a criteria row, built with GetToACGridSettings.
        /// </summary>
        public ActionResult AdditonalCriteriaTo()
        {
            IList resultList = null;

            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            _selData.LoadForSection(ActiveObject.SectionId);

            string[] additionalcriteria = Request.Params["selection"].ToString().Split(';');
            string sel = additionalcriteria[additionalcriteria.Length - 1].ToString();
            if (!string.IsNullOrEmpty(sel) && sel != "null")
            {
                RangerSelectionData selection = _selData.FirstOrDefault(x => x.LabelName.Equals(sel));
                Type lookupType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(selection.LuTable);

                if (lookupType != null)
                {
                    ViewData["GridSettings"] = GetToACGridSettings(selection);

                    string filter = selection.GetFilter(SiteID);
                    resultList = ObjectListFactory.GetLookupList(lookupType, filter);
                }
            }
            return PartialView("AdditonalCriteriaTo", resultList);
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this post, so values
        /// containing markup characters reach the binder.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult AddAdditionalCriteria([ModelBinder(typeof(CMModelBinder))] ValviVik.PrireZa.Data.Ranger.RangerReportCriteria rangerList)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();
           
            // The bound row is appended to the criteria list of the session object, so it persists
            // for later callbacks.
            ActiveObject.AdditionalCriteria.Add(rangerList);
            ViewData["ReportSectionID"] = ActiveObject.SectionId;

            return PartialView("_AdditionalCriteriaGrid", ActiveObject.AdditionalCriteria);
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult UpdateAdditionalCriteria([ModelBinder(typeof(CMModelBinder))] ValviVik.PrireZa.Data.Ranger.RangerReportCriteria rangerList)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            ViewData["ReportSectionID"] = ActiveObject.SectionId;

            // EditingRow is the grid's row index. Without it nothing changes and the current list
            // is rendered again.
            string result = Request.Params["EditingRow"];
            if (result != null)
            {
                ValviVik.PrireZa.Data.Ranger.RangerReportCriteria rangerCriteria;
                // ElementAt is zero-based on the current list order; an index past the end throws.
                rangerCriteria = ActiveObject.AdditionalCriteria.ElementAt((Convert.ToInt32(result)));
                // Only LabelName, From and To are copied onto the existing row, which keeps its
                // position and identity.
                rangerCriteria.LabelName = rangerList.LabelName;
                rangerCriteria.From = rangerList.From;
                rangerCriteria.To = rangerList.To;
            }

            return PartialView("_AdditionalCriteriaGrid", ActiveObject.AdditionalCriteria);
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult DeleteAdditionalCriteria([ModelBinder(typeof(CMModelBinder))] ValviVik.PrireZa.Data.Ranger.RangerReportCriteria rangerList)
        {
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // The row is located by the same zero-based EditingRow index used in
            // UpdateAdditionalCriteria.
            string result = Request.Params["EditingRow"];
            if (result != null)
            {
                ValviVik.PrireZa.Data.Ranger.RangerReportCriteria rangerCriteria;
                rangerCriteria = ActiveObject.AdditionalCriteria.ElementAt((Convert.ToInt32(result)));
                // Delete is called on the row before it is removed from the list.
                rangerCriteria.Delete();
                try
                {
                    // Any exception from Remove is caught and ignored, so the grid is still
                    // rendered with whatever the list now holds.
                    ActiveObject.AdditionalCriteria.Remove(rangerCriteria);
                }
                catch (Exception)
                {
                }
            }
            return PartialView("_AdditionalCriteriaGrid", ActiveObject.AdditionalCriteria);
        }

        /// <summary>
        /// Used to set Date From and Date To on Radio Button Changed
        /// </summary>
        public void GetDatesFromTo(string DateSelectionType)
        {
            // Applies the same text-to-date mapping as DatesFromTo, but takes the text as an
            // argument and renders nothing, so a change to one mapping belongs in both.
            if (ActiveObject == null)
                ActiveObject = GetSelectedReport();

            // Must be the selected report from the radio button menu
            if (DateSelectionType != null)
            {
                if (DateSelectionType == Resources.IDS_SPECIFY)
                {
                    // This is a dummy item used to trigger the context menu
                }
                else if (DateSelectionType == Resources.IDS_WEEKS + " 4")
                {
                    ActiveObject.DateFrom = null;
                    ActiveObject.DateTo = System.DateTime.Today.AddDays(28);
                }
                else if (DateSelectionType == Resources.IDS_WEEKS)
                {
                    ActiveObject.DateFrom = null;
                    // As in DatesFromTo, a null Weeks clears the end date, and otherwise the end
                    // is Weeks × 7 days ahead.
                    if (ActiveObject.Weeks == null)
                        ActiveObject.DateTo = null;
                    else
                        ActiveObject.DateTo = System.DateTime.Today.AddDays((int)(ActiveObject.Weeks * 7));
                }
                else if (DateSelectionType == Resources.IDS_YESTERDAY)
                {
                    ActiveObject.DateFrom = System.DateTime.Today.AddDays(-1);
                    ActiveObject.DateTo = null;
                }
                else if (DateSelectionType == Resources.IDS_TODAY)
                {
                    ActiveObject.DateFrom = System.DateTime.Today;
                    ActiveObject.DateTo = null;
                }
                else if (DateSelectionType == Resources.IDS_PREVIOUS3DAYS)
                {
                    ActiveObject.DateFrom = System.DateTime.Today.AddDays(-3);
                    ActiveObject.DateTo = System.DateTime.Today.AddDays(-1);
                }
                else if (DateSelectionType == Resources.IDS_LASTWEEK)
                {
                    ActiveObject.DateFrom = System.DateTime.Today.AddDays(-7);
                    ActiveObject.DateTo = System.DateTime.Today.AddDays(-1);
                }
                else if (DateSelectionType == Resources.IDS_THISMONTH)
                {
                    ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                    ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, DateTime.DaysInMonth(System.DateTime.Today.Year, System.DateTime.Today.Month), CultureInfo.InvariantCulture.Calendar);
                }
                else if (DateSelectionType == Resources.IDS_LASTMONTH)
                {
                    ActiveObject.DateFrom = (new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar)).AddMonths(-1);
                    ActiveObject.DateTo = new DateTime(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month, DateTime.DaysInMonth(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month), CultureInfo.InvariantCulture.Calendar);
                }
                else if (DateSelectionType == Resources.IDS_THISYEAR)
                {
                    ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, 1, 1, CultureInfo.InvariantCulture.Calendar);
                    ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, 12, 31, CultureInfo.InvariantCulture.Calendar);
                }
                else if (DateSelectionType == Resources.IDS_LASTYEAR)
                {
                    ActiveObject.DateFrom = (new DateTime(System.DateTime.Today.Year, 1, 1, CultureInfo.InvariantCulture.Calendar)).AddYears(-1);
                    ActiveObject.DateTo = (new DateTime(System.DateTime.Today.Year, 12, 31, CultureInfo.InvariantCulture.Calendar)).AddYears(-1);
                }
                else if (DateSelectionType == Resources.IDS_THISSEMIMONTH)
                {
                    if (System.DateTime.Today.Day < 16)
                    {
                        ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                        ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 15, CultureInfo.InvariantCulture.Calendar);
                    }
                    else
                    {
                        ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 16, CultureInfo.InvariantCulture.Calendar);
                        ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, DateTime.DaysInMonth(System.DateTime.Today.Year, System.DateTime.Today.Month), CultureInfo.InvariantCulture.Calendar);
                    }
                }
                else if (DateSelectionType == Resources.IDS_LASTSEMIMONTH)
                {
                    // On day 10 this yields the 16th of the previous month to its end; from day 16
                    // onward, it yields days 1 to 15 of this month.
                    if (System.DateTime.Today.Day < 16)
                    {
                        ActiveObject.DateFrom = (new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 16, CultureInfo.InvariantCulture.Calendar)).AddMonths(-1);
                        ActiveObject.DateTo = new DateTime(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month, DateTime.DaysInMonth(ActiveObject.DateFrom.Value.Year, ActiveObject.DateFrom.Value.Month), CultureInfo.InvariantCulture.Calendar);
                    }
                    else
                    {
                        ActiveObject.DateFrom = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                        ActiveObject.DateTo = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 15, CultureInfo.InvariantCulture.Calendar);
                    }
                }
                else if (DateSelectionType.Length > 5)
                {
                    // Look for a Custom Date Range
                    CustomDateType customDateType = CustomDateType.GetFirst("TypeDescription = {0}", "", DateSelectionType.Substring(5));
                    CustomDateRange customDateRange = null;
                    if (customDateType != null)
                    {
                        // The prefix selects the search direction: "This " searches forward from
                        // today by ascending EndDate, and "Last " searches back by descending
                        // EndDate.
                        if (DateSelectionType.StartsWith("This "))
                        {
                            customDateRange = CustomDateRange.GetFirst("RangeType = {0} AND {1} <= EndDate", "EndDate ASC", customDateType.CustomDateTypeNo, DateTime.Today);
                        }
                        else if (DateSelectionType.StartsWith("Last "))
                        {
                            customDateRange = CustomDateRange.GetFirst("RangeType = {0} AND EndDate <= {1}", "EndDate DESC", customDateType.CustomDateTypeNo, DateTime.Today);
                        }
                    }

                    // if found custom date range to use
                    if (customDateRange != null)
                    {
                        ActiveObject.DateFrom = customDateRange.BeginDate;
                        ActiveObject.DateTo = customDateRange.EndDate;
                    }
                    else
                    {
                        ActiveObject.DateFrom = null;
                        ActiveObject.DateTo = null;
                    }
                }
                else
                {
                    // Text that matches nothing and is five characters or fewer clears both dates.
                    ActiveObject.DateFrom = null;
                    ActiveObject.DateTo = null;
                }
            }
        }
    }
}
