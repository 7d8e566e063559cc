/*
 * Loads, caches and edits one business type T, and lists of it, for a family of MVC controllers,
 * keeping the current object, current list and referring URL in session under keys built from T's
 * name. Single-object actions resolve their object through GetSelectedObject or GetObject, which
 * look in session first, then fetch by key or create after a permission check, and store the
 * result in ActiveObject. List loading goes through GetFilteredList, which joins a caller filter
 * with a per-type site filter. Grid actions either write pending import records scoped to the
 * session's JobID or save T directly, then re-render a grid partial from GetObjectGrid. Child
 * actions for linked files, audit history, child grids and custom fields reload the parent by id
 * and render one of its collections.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Mvc;
using System.Linq.Expressions;
using ValviVik.PrireZa;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data.Util;
using System.Reflection;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.Data.Security;
using PrireZa.Web.Base.Resources;
using DevExpress.Web.Mvc;
using PrireZa.ImportManager.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Util;
using Csla.Core;
using PrireZa.Web.Base.Util.Helper;
using ValviVik.PrireZa.BOL.Managers;
using PrireZa.ImportManager.Data;
// Both ValviVik.PrireZa.Data and PrireZa.ImportManager.Data.Util have a Utilities, and both
// ValviVik.PrireZa.Data.Util and PrireZa.ImportManager.Data.Util an IUserTableData: the pending
// record methods used here are the import manager's, the user tables the data layer's.
using Utilities = PrireZa.ImportManager.Data.Util.Utilities;
using IUserTableData = ValviVik.PrireZa.Data.Util.IUserTableData;

namespace PrireZa.Web.Base.UI.Controllers
{
    public partial class PropertyBasePageController<P, T> : BaseController, ICMModel where P : PropertyBasePageController<P, T> where T : WORMapperBusinessBase<T>
    {
        /// <summary>
        /// Keys come from T's name, so each closed controller type gets its own session slots; for
        /// T named Job they are "Job_lastObject", "Job _Grid_lastObject" and "Job _Url", the last
        /// two with a space that any other reader must match exactly.
        /// </summary>
        protected string OBJECT_SESSION_KEY = typeof(T).Name + "_lastObject";
        protected string GRID_SESSION_KEY = typeof(T).Name + " _Grid_lastObject";
        protected string URLREFERRER_SESSION_KEY = typeof(T).Name + " _Url";

        /// <summary>
        /// Both fields start empty on each controller instance; the setters copy values into
        /// session, but the getters read only these fields, never the session slots.
        /// </summary>
        private T _active = default(T);
        private IList _activeGrid = null;

        protected virtual Type ObjectType => typeof(T);

        protected T ActiveObject
        {
            get
            {
                return _active;
            }
            set
            {
                // Session is written only when the reference changes, so assigning the same object
                // again costs nothing, and assigning null clears the slot.
                if (_active != value)
                {
                    Session[OBJECT_SESSION_KEY] = value;
                    _active = value;
                }
            }
        }

        protected IList ActiveGrid
        {
            get
            {
                return _activeGrid;
            }
            set
            {
                if (_activeGrid != value)
                {
                    Session[GRID_SESSION_KEY] = value;
                    _activeGrid = value;
                }
            }
        }

        /// <summary>
        /// Unlike ActiveObject and ActiveGrid, this reads session directly, so the value set by
        /// CacheReferrerUrl is available on later requests.
        /// </summary>
        protected string UrlReferrer
        {
            get
            {
                return Session[URLREFERRER_SESSION_KEY] as string;
            }
            set
            {
                Session[URLREFERRER_SESSION_KEY] = value;
            }
        }

        /// <summary>
        /// Resolves the page's object in one of three ways: create mode, fetch by ObjectId, or a
        /// session object when there is no id. With no ObjectId and nothing in session, the
        /// ReadOnly fetch falls back to the empty ObjectId and returns null.
        /// </summary>
        protected T GetSelectedObject()
        {
            T retVal = default(T);
            // ContainsValue checks every route value, not one named key, so any segment equal to
            // "New" or "-1" (for example an id of -1) selects create mode.
            if (!RouteData.Values.ContainsValue("New") && !RouteData.Values.ContainsValue("-1"))
            {
                // With an id, the session copy for that id comes first, then a ReadOnly load from
                // the store, and finally a new object left in session.
                if (!string.IsNullOrEmpty(ObjectId))
                {
                    retVal = GetExistingObjectFromSession(ObjectId);
                    if (retVal == null)
                    {
                        retVal = GetSelectedTypeObject<T>(PermissionType.ReadOnly);
                        if (retVal == null)
                            retVal = GetNewObjectFromSession();
                    }
                }
                else
                {
                    retVal = GetNewObjectFromSession();
                    if (retVal == null)
                    {
                        retVal = GetSelectedTypeObject<T>(PermissionType.ReadOnly);
                    }
                }
            }
            else
            {
                retVal = GetNewObjectFromSession();
                if (retVal == null)
                {
                    retVal = GetSelectedTypeObject<T>(PermissionType.CanAdd);
                    // The hook runs only for an object just created here, not for a new object
                    // restored from session, so initialisation done there happens once per new
                    // object.
                    OnCreateObject(retVal);
                }
            }
            // Stored even when null, which also clears the session slot for T.
            ActiveObject = retVal;
            return retVal;
        }

        /// <summary>
        /// Like GetSelectedObject but keyed by the caller's value rather than the route. A null or
        /// empty-string key returns null at once and leaves ActiveObject untouched.
        /// </summary>
        protected T GetObject(Object key)
        {
            if (key == null || (key is string && ((string)key).Length == 0))
                return null;

            T retVal = default(T);
            retVal = GetExistingObjectFromSession(key);
            if (retVal == null)
            {
                // A key of "-1" makes GetSelectedTypeObject take its create branch, so a new
                // object comes back after a ReadOnly permission check.
                retVal = GetSelectedTypeObject<T>(PermissionType.ReadOnly, key.ToString());
                if (retVal == null)
                    retVal = GetNewObjectFromSession();
            }

            ActiveObject = retVal;
            return retVal;
        }

        protected T0 GetSelectedTypeObject<T0>(PermissionType type) where T0 : WORMapperBusinessBase<T0>
        {
            return GetSelectedTypeObject<T0>(type, string.Empty);
        }

        /// <summary>
        /// In fetch mode an empty key falls back to ObjectId; if both are empty, default(T0) is
        /// returned with no permission check. Otherwise the permission for type is checked first,
        /// and denial throws InvalidOperationException before any load or create.
        /// </summary>
        protected T0 GetSelectedTypeObject<T0>(PermissionType type, string key) where T0 : WORMapperBusinessBase<T0>
        {
            T0 retVal = default(T0);

            // Create mode applies when the route holds "New" or "-1" or the key itself is "-1"; in
            // that case a new T0 is created instead of a lookup.
            if (!RouteData.Values.ContainsValue("New") && !RouteData.Values.ContainsValue("-1") && !key.Equals("-1"))
            {
                if (string.IsNullOrEmpty(key))
                    key = ObjectId;

                if (!string.IsNullOrEmpty(key))
                {
                    if (retVal == default(T0))
                    {
                        if (!SecurityMgrProxy.HasObjectPermission(typeof(T0), type))
                        {
                            throw new InvalidOperationException("Access is denied");
                        }
                        retVal = WORMapperBusinessBase<T0>.Get(key);
                    }
                }
            }
            else
            {
                if (retVal == default(T0))
                {
                    if (!SecurityMgrProxy.HasObjectPermission(typeof(T0), type))
                    {
                        throw new InvalidOperationException("Access is denied");
                    }
                    retVal = WORMapperBusinessBase<T0>.Create();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Always queries afresh; GetSelectedTypeGrid clears the stored grid first. When nothing is
        /// active and rows exist, the first row is reloaded through GetObject by its original
        /// primary key so the properties panel has a record to show.
        /// </summary>
        protected IList GetCurrentGrid()
        {
            IList list = null;
            list = GetSelectedTypeGrid<T>();

            if (list != null && ActiveObject == null && list.Count > 0)
                ActiveObject = GetObject(list.Cast<T>().FirstOrDefault().GetOriginalPrimaryKeyValue());
            ActiveGrid = list;
            return ActiveGrid;
        }

        /// <summary>
        /// Returns the list already held in this instance's ActiveGrid field and queries only when
        /// that field is empty, with the same first-row selection as GetCurrentGrid.
        /// </summary>
        protected IList GetCachedGrid()
        {
            IList list = null;

            if (ActiveGrid == null)
            {
                list = GetSelectedTypeGrid<T>();
                if (list != null && ActiveObject == null && list.Count > 0)
                    ActiveObject = GetObject(list.Cast<T>().FirstOrDefault().GetOriginalPrimaryKeyValue());
                ActiveGrid = list;
            }

            return ActiveGrid;
        }

        /// <summary>
        /// Checks the permission, defaulting to ReadOnly, clears the stored grid and returns the
        /// site-filtered list unsorted; a denied permission throws before anything is cleared.
        /// </summary>
        protected IList GetSelectedTypeGrid<T0>(PermissionType type = PermissionType.ReadOnly, SQLFilterBuilder filterBuilder = null)
        {
            IList retVal = null;

            if (!SecurityMgrProxy.HasObjectPermission(typeof(T0), type))
            {
                throw new InvalidOperationException("Access is denied");
            }

            ClearGridSession();

            retVal = GetFilteredList<T0>(filterBuilder, null);

            return retVal;
        }

        protected IList GetFilteredList<T0>(SQLFilterBuilder filterBuilder = null, string sort = null)
        {
            return GetFilteredList(typeof(T0), filterBuilder, sort);
        }

        /// <summary>
        /// Builds into a new builder. When the type has a site filter, it is joined to any caller
        /// filter with AND, or becomes the whole filter when the caller gave none. Both branches
        /// run the same lookup; a null sort leaves ordering to the factory.
        /// </summary>
        protected IList GetFilteredList(Type objectType, SQLFilterBuilder filterBuilder = null, string sort = null)
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();

            if (filterBuilder != null)
                builder.Append(filterBuilder);

            IList retVal = null;
            var TFilter = SiteFilterManager.GlobalManager.GetSiteFilter(objectType);

            if (!string.IsNullOrEmpty(TFilter))
            {
                if (builder.Length > 0)
                    builder.AppendWhereSQL("AND", CreateSQLSiteFilter(TFilter));
                else
                    builder.Append(CreateSQLSiteFilter(TFilter));
        
                retVal = ObjectListFactory.GetLookupList(objectType, builder, sort);
            }
            else
            {
                retVal = ObjectListFactory.GetLookupList(objectType, builder, sort);
            }
            return retVal;
        }

        /// <summary>
        /// TFilter is a format template whose "{0}" marks where site ids go. With a SiteId in
        /// session, only that id is formatted in. Otherwise "{0}" is widened to one placeholder per
        /// site profile, and the profiles' SiteIDs fill them.
        /// </summary>
        public static SQLFilterBuilder CreateSQLSiteFilter(string TFilter)
        {
            SQLFilterBuilder tFilter = string.Empty;

            if (string.IsNullOrEmpty(SessionVariables.SiteId))
            {
                // Example with three profiles: x=2 turns "SITEID IN ({0})" into "SITEID IN
                // ({0},{2})", then x=1 gives "SITEID IN ({0},{1},{2})"; the loop stops before 0,
                // so a single profile leaves the template unchanged. Replace rewrites every "{0}"
                // in the template.
                int x = SessionVariables.SiteProfileList.Count - 1;
                for (; x > 0; x--)
                    TFilter = TFilter.Replace("{0}", "{0},{" + x.ToString() + "}");

                tFilter.AppendFormat(TFilter, SessionVariables.SiteProfileList.Select(q => q.SiteID).ToArray());
            }
            else
                tFilter.AppendFormat(TFilter, SessionVariables.SiteId);

            return tFilter;

        }

        /// <summary>
        /// Resets all per-type page state. RowIndex, RowKey and GridState are not scoped by type,
        /// so this also clears them for any other controller sharing the session.
        /// </summary>
        public void ClearPageSession()
        {
            ActiveObject = null;
            ActiveGrid = null;
            // Needed besides the setters: those write session only when the field changes, so if
            // the fields were already null on this instance, a value stored by an earlier request
            // would otherwise remain.
            Session[OBJECT_SESSION_KEY] = null;
            Session[GRID_SESSION_KEY] = null;
            UrlReferrer = null;
            Session["RowIndex"] = null;
            Session["RowKey"] = null;
            Session["GridState"] = null;
        }

        /// <summary>
        /// Goes through the ActiveGrid setter, which writes the session slot only when the field
        /// currently holds a list.
        /// </summary>
        public void ClearGridSession()
        {
            ActiveGrid = null;
        }

        /// <summary>
        /// When the request carries no referrer, the previously cached URL is kept.
        /// </summary>
        protected void CacheReferrerUrl()
        {
            if (Request.UrlReferrer != null)
                UrlReferrer = Request.UrlReferrer.ToString();
        }

        /// <summary>
        /// Override to initialise a freshly created T; GetSelectedObject calls it only on its
        /// create path.
        /// </summary>
        protected virtual void OnCreateObject(T newObject)
        {
        }

        /// <summary>
        /// When obj is valid and its type name is marked for pessimistic reload, asks MethodCaller
        /// for a public static Refresh on ActiveObject's type, passing ActiveObject rather than
        /// obj. obj itself is returned unchanged.
        /// </summary>
        protected BusinessBase ApplyEdit(BusinessBase obj)
        {
            bool reload = obj.IsValid && TriggerTableHelper.IsPessimisticReload(obj.GetType().Name);
            if (reload)
            {
                MethodCaller.CallMethodIfImplemented(ActiveObject.GetType(), "Refresh", BindingFlags.Public | BindingFlags.Static, new object[] { ActiveObject });
            }
            return obj;
        }

        /// <summary>
        /// TableName must be in the request, since ToString on a missing parameter fails. The
        /// entity type is resolved from it, checked for ReadOnly permission and listed without a
        /// filter.
        /// </summary>
        public ActionResult GridViewPartial()
        {
            string tableName = Request.Params["TableName"].ToString();
            Type entityType = DataHelper.Global.GetEntityType(tableName);
            if (!SecurityMgrProxy.HasObjectPermission(entityType, PermissionType.ReadOnly))
            {
                throw new InvalidOperationException("Access is denied");
            }
            IList list = ObjectListFactory.GetLookupList(entityType, string.Empty);
            ViewData["itemtablename"] = tableName;
            return PartialView("GridViewPartial", list);
        }

        /// <summary>
        /// The table name comes from the argument or else from the request. A session filter can be
        /// either a SQLFilterBuilder, which is used as is and returns early, or any other value,
        /// whose text becomes the string filter applied with Param as its single parameter.
        /// </summary>
        public ActionResult _GenericGrid(string tblname, string Param, string sessionfilter)
        {
            if (string.IsNullOrEmpty(tblname))
                tblname = Request.Params["TableName"].ToString();

            Type entityType = DataHelper.Global.GetEntityType(tblname);
            if (!SecurityMgrProxy.HasObjectPermission(entityType, PermissionType.ReadOnly))
            {
                throw new InvalidOperationException("Access is denied");
            }
            IList list = null;
            string Filter = string.Empty;

            if (!string.IsNullOrEmpty(sessionfilter) && Session[sessionfilter] != null)
            {
                SQLFilterBuilder sessionBuilder = Session[sessionfilter] as SQLFilterBuilder;
                if (sessionBuilder == null)
                    Filter = Session[sessionfilter].ToString();
                else
                {
                    list = ObjectListFactory.GetLookupList(entityType, sessionBuilder);
                    ViewData["itemtablename"] = tblname;
                    ViewData["sessionfilter"] = sessionfilter;
                    return PartialView("_GenericGrid", list);
                }
            }

            // With no usable session filter, Filter stays empty and Param is still passed; filter
            // and param are put in ViewData for the view.
            list = ObjectListFactory.GetLookupList(entityType, Filter, string.Empty, new object[] { Param });
            ViewData["itemtablename"] = tblname;
            ViewData["filter"] = Filter;
            ViewData["param"] = Param;
            return PartialView("_GenericGrid", list);
        }

        /// <summary>
        /// Lists every EMPLOYEE with an empty filter and renders the partial view named after this
        /// action.
        /// </summary>
        public ActionResult _EmployeeGrid()
        {
            IList list = ObjectListFactory.GetLookupList(typeof(EMPLOYEE), string.Empty);
            return PartialView(list);
        }

        /// <summary>
        /// Renders the cost-center partial for the object that GetSelectedObject resolves from the
        /// route.
        /// </summary>
        public ActionResult CostCenters()
        {
            return PartialView("_CostCenters", GetSelectedObject());
        }

        /// <summary>
        /// Shows the confirmation page for the route's object, titled with ObjectId, and caches the
        /// referrer.
        /// </summary>
        [Authorize]
        public ActionResult Delete(string id)
        {
            ActiveObject = GetSelectedObject();
            ViewData["Title"] = WebKeywords.Delete + " : " + ObjectId;
            CacheReferrerUrl();
            return View("Delete", ActiveObject);
        }

        /// <summary>
        /// The key comes from the "KeyValue" editor, not the route; the object is reloaded and
        /// deleted through TableReferenceObject after a Delete permission check. Callers see a
        /// plain Exception with the original message, and success redirects to an action chosen
        /// from the controller's name.
        /// </summary>
        [Authorize]
        [ActionName("Delete")]
        [AcceptVerbs(HttpVerbs.Post)]
        public virtual ActionResult Delete(FormCollection form)
        {
            if (!SecurityMgrProxy.HasObjectPermission(typeof(T), PermissionType.Delete))
            {
                throw new InvalidOperationException("Access is denied");
            }
            string key = EditorExtension.GetValue<string>("KeyValue");
            T obj = WORMapperBusinessBase<T>.Get(key);
            TableReferenceObject reference = new TableReferenceObject(obj);
            try
            {
                reference.DeleteObject();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return RedirectToAction(GetRouteDataRedirect(RouteData.Values["controller"]));
        }

        /// <summary>
        /// Chooses the redirect action from the controller name's first two characters,
        /// case-sensitive: "Employees" gives "Employees", "Users" gives "Users". A prefix not
        /// listed yields an empty string, and a name shorter than two characters makes Substring
        /// throw.
        /// </summary>
        private string GetRouteDataRedirect(object Controller)
        {
            string action = string.Empty;
            switch (Controller.ToString().Substring(0, 2))
            {
                case "Re":
                    action = "Requests";
                    break;
                case "Cr":
                    action = "Bins";
                    break;
                case "Em":
                    action = "Employees";
                    break;
                case "Us":
                    action = Controller.ToString();
                    break;
                case "PO":
                    action = Controller.ToString();
                    break;
                case "Pe":
                    action = Controller.ToString();
                    break;
                case "Se":
                    action = "GridView";
                    break;
            }
            return action;
        }

        /// <summary>
        /// Adds a pending import record for T rather than saving T. JobID defaults to "0" when
        /// absent from session. On bad model state the object stays in EditableObject and each
        /// binding error is appended to EditError. The job-scoped grid is re-rendered whatever the
        /// outcome.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult AddNewGridPage([ModelBinder(typeof(CMModelBinder))] T obj)
        {
            string jobId = Session["JobID"] == null ? "0" : Session["JobID"].ToString();
            if (ModelState.IsValid)
            {
                try
                {
                    Utilities.CreatePendingRecord<T>(obj);
                }
                catch (Exception e)
                {
                    ViewData["EditError"] = e.Message;
                }
            }
            else
            {
                ViewData["EditError"] = "Please, correct all errors.";
                ViewData["EditableObject"] = obj;
                foreach (var model in ViewData.ModelState.Values.SelectMany(x => x.Errors))
                {
                    // Each error adds its message and exception text, separated by "\n\r".
                    ViewData["EditError"] += string.Format("\n\r{0}\n\r{1}", model.ErrorMessage, model.Exception);
                }
            }
            return PartialView("_GridPage", GetObjectGrid(typeof(T), jobId));
        }

        /// <summary>
        /// Same flow as AddNewGridPage, but it updates the pending record and reports only a
        /// generic message on bad model state.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public virtual ActionResult UpdateGridPage([ModelBinder(typeof(CMModelBinder))] T obj)
        {
            string jobId = Session["JobID"] == null ? "0" : Session["JobID"].ToString();
            if (ModelState.IsValid)
            {
                try
                {
                    Utilities.UpdatePendingRecord<T>(obj);
                }
                catch (Exception e)
                {
                    ViewData["EditError"] = e.Message;
                }
            }
            else
            {
                ViewData["EditError"] = "Please, correct all errors.";
            }
            return PartialView("_GridPage", GetObjectGrid(typeof(T), jobId));
        }

        /// <summary>
        /// Only a positive recordID is deleted; zero or a negative id just re-renders the grid.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult DeleteGridPage(int recordID)
        {
            string jobId = Session["JobID"] == null ? "0" : Session["JobID"].ToString();
            if (recordID > 0)
            {
                try
                {
                    Utilities.DeletePendingObject<T>(recordID);
                }
                catch (Exception e)
                {
                    ViewData["EditError"] = e.Message;
                }
            }
            return PartialView("_GridPage", GetObjectGrid(typeof(T), jobId));
        }

        /// <summary>
        /// Chooses the list by type name with an integer job id; a name not listed returns null.
        /// The JOBID filter is used only for the pUser types. The grid actions here use the Type
        /// overload, because their job id is a string.
        /// </summary>
        protected IList GetObjectGrid(string ObjectType, int JobId)
        {
            IList list = null;
            SQLFilterBuilder filter = string.Empty;
            filter.AppendFormat("JOBID={0}", JobId);

            switch (ObjectType)
            {
                case "Job":
                    list = GetJobs();
                    break;
                case "pStation":
                    list = GetCribBins(JobId);
                    break;
                case "pEmployee":
                    list = GetEmployees(JobId);
                    break;
                case "pUser1":
                    list = ObjectListFactory.GetLookupList(typeof(pUser1), filter);
                    break;
                case "pUser2":
                    list = ObjectListFactory.GetLookupList(typeof(pUser2), filter);
                    break;
                case "pUser3":
                    list = ObjectListFactory.GetLookupList(typeof(pUser3), filter);
                    break;
                case "pUser4":
                    list = ObjectListFactory.GetLookupList(typeof(pUser4), filter);
                    break;
                case "pUser5":
                    list = ObjectListFactory.GetLookupList(typeof(pUser5), filter);
                    break;
                case "pUser6":
                    list = ObjectListFactory.GetLookupList(typeof(pUser6), filter);
                    break;
            }
            return list;
        }

        /// <summary>
        /// Loads through GetEditableRootList with the filter text, unlike the other job-scoped
        /// lists, which come from ObjectListFactory.
        /// </summary>
        protected IList GetEmployees(int JobId)
        {
            SQLFilterBuilder filter = string.Empty;
            filter.AppendFormat("JOBID={0} ", JobId);
            IList list = WORMapperBusinessBase<pEmployee>.GetEditableRootList(filter.ToString());
            return list;
        }

        protected IList GetCribBins(int JobId)
        {
            SQLFilterBuilder filter = string.Empty;
            filter.AppendFormat("JOBID={0}", JobId);
            return ObjectListFactory.GetLookupList(typeof(pStation), filter);
        }

        /// <summary>
        /// The site comes from the current employee, and "DEFAULT" means no filter. Quotes are
        /// doubled inside the literal, so O'Hare becomes SITEID='O''Hare', and a null site becomes
        /// SITEID=''.
        /// </summary>
        protected IList GetJobs()
        {
            SQLFilterBuilder filter = string.Empty;
            string siteId = SecurityMgrProxy.SecurityMgr.CurrentEmployee.EmployeeSiteID;
            if (siteId != "DEFAULT")
                filter.Append(string.Format("SITEID='{0}'", (siteId ?? string.Empty).Replace("'", "''")));
            return ObjectListFactory.GetLookupList(typeof(Job), filter);
        }

        /// <summary>
        /// Keeps the text after the last quote-comma, removes every double quote and URL-unescapes
        /// the rest: "Job","A%20B" becomes A B. Index must be above 0, so a key that begins with a
        /// quote-comma is not cut, and any non-null key comes back as a string.
        /// </summary>
        public static object CleanKey(object key)
        {
            if (key != null)
            {
                int index = key.ToString().LastIndexOf("\",");
                if (index > 0)
                    key = key.ToString().Substring(index + 2);
                key = key.ToString().Replace("\"", string.Empty);
                key = Uri.UnescapeDataString(key.ToString());
            }
            return key;
        }

        /// <summary>
        /// Lists every T directly from ObjectListFactory, so GetFilteredList's site filter does not
        /// apply here.
        /// </summary>
        public virtual ActionResult BasicGrid()
        {
            IList list = ObjectListFactory.GetLookupList(typeof(T), string.Empty);
            ViewData["ObjectType"] = typeof(T);
            return View("BasicGrid", list);
        }

        public virtual ActionResult EditGrid()
        {
            IList list = ObjectListFactory.GetLookupList(typeof(T), string.Empty);
            ViewData["ObjectType"] = typeof(T);
            return PartialView("_EditGrid", list);
        }

        /// <summary>
        /// Saves T straight away instead of writing a pending record. If ModelState passes but
        /// obj.IsValid is false, nothing is saved and EditError stays unset. The grid is rebuilt
        /// with no job scope.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult AddNewEditGrid([ModelBinder(typeof(CMModelBinder))] T obj)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    if (obj.IsValid)
                        obj.Save();
                }
                catch (Exception e)
                {
                    ViewData["EditError"] = e.Message;
                }
            }
            else
            {
                ViewData["EditError"] = "Please, correct all errors.";
                foreach (var model in ViewData.ModelState.Values.SelectMany(x => x.Errors))
                {
                    ViewData["EditError"] += string.Format("\n\r{0}\n\r{1}", model.ErrorMessage, model.Exception);
                }
            }
            return PartialView("_EditGrid", GetObjectGrid(typeof(T), string.Empty));
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult UpdateEditGrid([ModelBinder(typeof(CMModelBinder))] T obj)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    if (obj.IsValid)
                        obj.Save();
                }
                catch (Exception e)
                {
                    ViewData["EditError"] = e.Message;
                }
            }
            else
            {
                ViewData["EditError"] = "Please, correct all errors.";
                foreach (var model in ViewData.ModelState.Values.SelectMany(x => x.Errors))
                {
                    ViewData["EditError"] += string.Format("\n\r{0}\n\r{1}", model.ErrorMessage, model.Exception);
                }
            }
            return PartialView("_EditGrid", GetObjectGrid(typeof(T), string.Empty));
        }

        /// <summary>
        /// The permission check sits inside the try, so a denial shows up as EditError instead of
        /// propagating. Delete marks the object and Save performs the deletion.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult DeleteEditGrid([ModelBinder(typeof(CMModelBinder))] T obj)
        {
            try
            {
                if (!SecurityMgrProxy.HasObjectPermission(typeof(T), PermissionType.Delete))
                {
                    throw new InvalidOperationException("Access is denied");
                }
                obj.Delete();
                obj.Save();
            }
            catch (Exception e)
            {
                ViewData["EditError"] = e.Message;
            }
            return PartialView("_EditGrid", GetObjectGrid(typeof(T), string.Empty));
        }

        /// <summary>
        /// Also publishes ObjectType for the view. Job uses GetJobs' site rule; pStation, pEmployee
        /// and pUser1 to pUser6 are scoped by the job id parsed from where, so "12" gives JOBID=12
        /// and a null where gives 0. Any other type is listed without a filter.
        /// </summary>
        protected IList GetObjectGrid(Type ObjectType, string where)
        {
            ViewData["ObjectType"] = ObjectType;
            IList list = null;
            SQLFilterBuilder filter = string.Empty;

            if (ObjectType == typeof(Job))
                list = GetJobs();
            else if (ObjectType == typeof(pStation))
                list = GetCribBins(Convert.ToInt32(where));
            else if (ObjectType == typeof(pEmployee))
                list = GetEmployees(Convert.ToInt32(where));
            else if (ObjectType == typeof(pUser1) || ObjectType == typeof(pUser2) || ObjectType == typeof(pUser3)
                || ObjectType == typeof(pUser4) || ObjectType == typeof(pUser5) || ObjectType == typeof(pUser6))
            {
                filter.AppendFormat("JOBID={0} ", Convert.ToInt32(where));
                list = ObjectListFactory.GetLookupList(ObjectType, filter);
            }
            else
                list = ObjectListFactory.GetLookupList(ObjectType, filter);

            return list;
        }

        #region Page generic actions

        /// <summary>
        /// Grid callback: reuses the list held in this instance and otherwise queries as
        /// GetCurrentGrid does.
        /// </summary>
        public virtual ActionResult _Grid()
        {
            ViewBag.ModelType = typeof(T);
            ViewData["GridList"] = GetCachedGrid();
            return PartialView();
        }

        /// <summary>
        /// Full page load: drops the cached grid, queries again and may select the first row.
        /// </summary>
        public ViewResult GridProperties()
        {
            ViewBag.ModelType = typeof(T);
            ClearGridSession();

            ViewData["GridList"] = GetCurrentGrid();

            return View();
        }


        public virtual ActionResult _GridProperties()
        {
            ViewBag.ModelType = typeof(T);
            ViewData["GridList"] = GetCachedGrid();

            return PartialView();
        }

        /// <summary>
        /// The posted model becomes ActiveObject, and so is stored in session. The row index and
        /// panel state are kept in session when posted. Types implementing IUserTableData render
        /// the shared UserTable view.
        /// </summary>
        [HttpPost]
        public virtual ActionResult _Properties(string cmd, string Id, T model)
        {
            ActiveObject = model;
            ViewData["ParentId"] = model.GetOriginalPrimaryKeyValue();
            if (Request.Params["RowIndex"] != null) Session["RowIndex"] = Request.Params["RowIndex"];
            if (Request.Params["isPropertiesPanelOpen"] != null) Session["isPropertiesPanelOpen"] = Request.Params["isPropertiesPanelOpen"];

            ViewBag.ModelType = typeof(T);

            if (model is IUserTableData) 
                return PartialView("../UserTable/_Properties", model);
            else
                return PartialView("_Properties", model);
        }
        
        #region LinkedFiles
        /// <summary>
        /// T must implement ILinkedFiles, and parentid must resolve, since a null parent fails when
        /// its key is read.
        /// </summary>
        public ActionResult _LinkedFilesGrid(string id, string parentid)
        {
            ActiveObject = GetObject(parentid);
            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();
            return PartialView("_LinkedFilesGrid", ((ILinkedFiles)ActiveObject).LinkedFilesList);
        }

        /// <summary>
        /// Adds to the child list of the parent held in ActiveObject; nothing here saves the
        /// parent. An invalid obj is skipped without a message. Only an exception triggers the
        /// error text, which is built from ModelState.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult AddNewLinkedFilesGrid([ModelBinder(typeof(CMModelBinder))] LinkedFiles obj, string parentid, string childid)
        {
            ActiveObject = GetObject(parentid);
            try
            {
                if (obj.IsValid)
                    ((ILinkedFiles)ActiveObject).LinkedFilesList.Add(obj);
            }
            catch (Exception)
            {
                ViewData["EditError"] = "Please, correct all errors.";
                foreach (var model in ViewData.ModelState.Values.SelectMany(x => x.Errors))
                {
                    ViewData["EditError"] += string.Format("\n\r{0}\n\r{1}", model.ErrorMessage, model.Exception);
                }
            }
            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();
            return PartialView("_LinkedFilesGrid", ((ILinkedFiles)ActiveObject).LinkedFilesList);
        }


        /// <summary>
        /// The child is found by obj.Id and only its description, file name and print codes are
        /// copied. BeginEdit opens an edit level and ApplyEdit commits it when IsSavable. A missing
        /// child causes an exception that ends up in EditError.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult UpdateLinkedFilesGrid([ModelBinder(typeof(CMModelBinder))] LinkedFiles obj, string parentid, string childid)
        {
            ActiveObject = GetObject(parentid);
            if (ModelState.IsValid)
            {
                try
                {
                    LinkedFiles Lf = ((ILinkedFiles)ActiveObject).LinkedFilesList.FindKey(obj.Id);
                    Lf.BeginEdit();
                    Lf.Description = obj.Description;
                    Lf.FileName = obj.FileName;
                    Lf.PrintCodes = obj.PrintCodes;
                    if (Lf.IsSavable)
                        Lf.ApplyEdit();

                }
                catch (Exception e)
                {
                    ViewData["EditError"] = e.Message;
                }
            }
            else
            {
                ViewData["EditError"] = "Please, correct all errors.";
                foreach (var model in ViewData.ModelState.Values.SelectMany(x => x.Errors))
                {
                    ViewData["EditError"] += string.Format("\n\r{0}\n\r{1}", model.ErrorMessage, model.Exception);
                }
            }
            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();
            return PartialView("_LinkedFilesGrid", ((ILinkedFiles)ActiveObject).LinkedFilesList);
        }



        /// <summary>
        /// Removes by childid, not by the bound obj; an unknown childid is ignored.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult DeleteLinkedFilesGrid([ModelBinder(typeof(CMModelBinder))] LinkedFiles obj, string parentid, string childid)
        {
            ActiveObject = GetObject(parentid);
            try
            {
                var childObj = ((ILinkedFiles)ActiveObject).LinkedFilesList.FindKey(childid);
                if (childObj != null)
                    ((ILinkedFiles)ActiveObject).LinkedFilesList.Remove(childObj);
            }
            catch (Exception e)
            {
                ViewData["EditError"] = e.Message;
            }
            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();
            return PartialView("_LinkedFilesGrid", ((ILinkedFiles)ActiveObject).LinkedFilesList);
        }

        /// <summary>
        /// Hands the files posted to the "ucCallbacks" upload control to the image validation
        /// settings and completion handler; the null result is turned into an empty response by
        /// MVC.
        /// </summary>
        public ActionResult LinkedFileUpload()
        {
            var uplauded = UploadControlExtension.GetUploadedFiles(
                "ucCallbacks",
                UploadControlHelper.ImageValidationSettings,
                UploadControlHelper.ucFileUpload_LinkedFilesUploadComplete);

            return null;
        }
        #endregion


        #region AuditHistory

        /// <summary>
        /// The header is taken with "as", so it is null when T does not implement
        /// IAuditRecordLevelDetail. The history list is read by the property name "AuditHistory".
        /// </summary>
        public ActionResult _AuditHistory(string Id)
        {
            ActiveObject = GetSelectedObject();
            IAuditRecordLevelDetail rowheader = (ActiveObject as IAuditRecordLevelDetail);
            AuditHistory auditHistory = new AuditHistory(rowheader);

            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();
            ViewData["AuditHistoryList"] = ActiveObject.GetPropertyValue("AuditHistory");

            return PartialView(auditHistory);
        }


        public ActionResult _AuditHistoryGrid(string id)
        {
            ActiveObject = GetSelectedObject();
            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();
            ViewData["AuditHistoryList"] = ActiveObject.GetPropertyValue("AuditHistory");
            return PartialView();
        }
        #endregion

        /// <summary>
        /// Reads the child collection by property name. ModelType is the first generic argument of
        /// the collection's type, so a property typed as a list of LinkedFiles gives LinkedFiles;
        /// the child must therefore be of a generic type.
        /// </summary>
        public ActionResult _ChildGridWithToolbarGrid(string Id, string childname, string propertiescontroller)
        {
            ActiveObject = GetObject(Id);

            object childobj = ActiveObject.GetPropertyValue(childname);
            ViewData["ParentId"] = ActiveObject.GetOriginalPrimaryKeyValue();

            ViewData["childname"] = childname;
            ViewData["propertiescontroller"] = propertiescontroller;

            if (childobj != null)
                ViewData["ModelType"] = childobj.GetType().GetGenericArguments()[0];

            return PartialView(childobj);
        }

        /// <summary>
        /// Loads the parent by Id; T must implement IWxCustomFields to supply FieldList.
        /// </summary>
        public virtual ActionResult _CustomFields(T obj, string Id)
        {
            ActiveObject = GetObject(Id);

            ViewData["TableName"] = typeof(T).Name;
            CustomFieldList lstCustomFields = ((IWxCustomFields)ActiveObject).FieldList;
            return PartialView(lstCustomFields);
        }

        /// <summary>
        /// Copies posted custom-field values into obj. For column COLOR it reads edtCOLOR, and when
        /// that is empty and DataSrcTable is set it reads "edt" plus that name. Fields are matched
        /// case-insensitively. An empty but posted value is still written, while a missing
        /// parameter leaves the field alone.
        /// </summary>
        public void GetCustomFieldsValues(T obj)
        {
            IList<DataDictionary> dtDataDictionary = ContextHelper.CustomFieldManager.GetFieldList(obj.GetType().Name);
            if (dtDataDictionary != null)
            {
                foreach (DataDictionary item in dtDataDictionary)
                {
                    string value = Request.Params.Get("edt" + item.ColumnName);
                    if (string.IsNullOrEmpty(value) && item.DataSrcTable != null)
                        value = Request.Params.Get("edt" + item.DataSrcTable);

                    if (value != null)
                    {
                        CustomField customField = ((IWxCustomFields)obj).FieldList.FirstOrDefault(x => x.Name.Equals(item.ColumnName, StringComparison.OrdinalIgnoreCase));
                        if (customField != null)
                            customField.Value = value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Writes posted text into obj's writable public string properties named by each user-table
        /// entry, trying "txt" and then "bte". The literal "null" is skipped, but when neither
        /// parameter is posted, value is null and the property is set to null.
        /// </summary>
        public void GetUserTableValues(T obj)
        {
            foreach (UserTableInfo item in UserTableInfoList.GlobalList)
            {
                PropertyInfo property = ReflectHelper.GetProperty(obj.GetType(), item.FieldName, BindingFlags.Public | BindingFlags.Instance);
                string value = Request.Params.Get("txt" + item.FieldName) ?? Request.Params.Get("bte" + item.FieldName);

                if (property != null && value != "null")
                {
                    if (property.PropertyType.Equals(typeof(string)) && property.CanWrite)
                    {
                        property.SetValue(obj, value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Convert.ToBoolean reads a missing parameter as false and accepts "true" or "false" in
        /// any case; any other text, such as "1", throws FormatException.
        /// </summary>
        public bool ForceReload
        {
            get {
                return Convert.ToBoolean(Request.Params["ForceReload"]);
            }
        }
        #endregion
    }
}
