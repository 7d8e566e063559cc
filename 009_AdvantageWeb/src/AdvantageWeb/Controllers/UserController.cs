/*
 * Base controller for the user table pages. T is a WORMapper business type implementing
 * IUserTableData, and derived controllers pass themselves as P. EntityType is resolved from the
 * controller name in the route through Global.GetEntityType and cached per instance. GetUserGrid
 * lists records of that type for the current SiteID. The POST Properties action copies editor
 * values into the selected object by reflection, one tab at a time, and saves it only when it is
 * valid. The active tab index is kept in session per type, so it survives callbacks and redirects.
 */
using System;
using System.Collections;
using System.Web.Mvc;
using AdvantageWeb.Models;
using PrireZa.Web.Base.UI.Controllers;
using PrireZa.Web.Base.Util.Helper;
using Csla.WORMapper;
using MvcSiteMapProvider;
using MvcSiteMapProvider.Filters;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Crystal;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Util.DataHelper;
using DevExpress.Web.Mvc;
using ValviVik.PrireZa.Util.Interface;


namespace AdvantageWeb.Controllers
{
    public class UserController<P, T> : PropertyBasePageController<P, T>
            where P : UserController<P, T>
            where T : Csla.WORMapper.WORMapperBusinessBase<T>, IUserTableData
    {
        /// <summary>
        /// The session key is the type name plus "TabIndex", for example "User1TabIndex". The value
        /// defaults to "0" when nothing is stored.
        /// </summary>
        private string TabIndex
        {
            get { return (Session[typeof(T).Name + "TabIndex"] as string) ?? "0"; }
            set { Session[typeof(T).Name + "TabIndex"] = value; }
        }

        /// <summary>
        /// The URL-decoded controller value from the route, or an empty string when decoding yields
        /// null.
        /// </summary>
        public string TypeName
        {
            get
            {
                return Server.UrlDecode(RouteData.Values["controller"].ToString()) != null 
                    ? Server.UrlDecode(RouteData.Values["controller"].ToString()) 
                    : string.Empty;
            }
        }

        private System.Type _type;
        /// <summary>
        /// Resolved once per controller instance and cached in _type. It stays null while TypeName
        /// is empty, and the setter replaces the cached type.
        /// </summary>
        protected System.Type EntityType
        {
            get
            {

                if (_type == null)
                {
                    if (!string.IsNullOrEmpty(TypeName))
                    {
                        _type = Global.GetEntityType(TypeName);
                    }
                }
                return _type;
            }
            set
            {
                _type = value;
            }
        }


        /// <summary>
        /// Returns the base controller's GetSelectedObject result unchanged.
        /// </summary>
        protected T GetSelectedCostCenter()
        {
            return GetSelectedObject();
        }

        /// <summary>
        /// A new object takes the current SiteID, so it matches GetUserGrid's UserSiteID filter. A
        /// null Id becomes an empty string.
        /// </summary>
        protected override void OnCreateObject(T newObject)
        {
            base.OnCreateObject(newObject);
            newObject.UserSiteID = SiteID;
            if (newObject.Id == null)
                newObject.Id = string.Empty;
        }

        protected IList GetUserGrid()
        {
            IList data = null;
            // The builder is assigned from a plain string; site 5 gives the filter "UserSiteID=5".
            SQLFilterBuilder filter = string.Empty;
            filter.AppendFormat("UserSiteID={0}", SiteID);

            data = ObjectListFactory.GetLookupList(EntityType, filter);
            return data;
        }

        public ActionResult GridPage()
        {
            return this.PartialView(GetUserGrid());
        }

        /// <summary>
        /// SiteMapTitle takes the breadcrumb title from ViewData["Title"], which is set below to
        /// the menu text plus the record Id.
        /// </summary>
        [SiteMapTitle("Title")]
        [Authorize][LicenseSecurity]
        public ActionResult Properties(string id)
        {
            if (EntityType != null && !HasViewOrEditPermission(EntityType))
                throw new System.Exception(UserID + " does not have access to view this page.");

            ViewData["tabindex"] = TabIndex;
            if (ActiveObject == null)
                ActiveObject = GetSelectedCostCenter();

            UserTableInfo info;

            info = UserTableInfoList.GlobalList[EntityType.Name];
            if (info != null)
                ViewData["Title"] = info.MenuItemText + " : " + ActiveObject.Id;
            ViewData.Model = ActiveObject;
            // Each broken rule is added to ModelState under its property name, so the view can
            // show the message beside that field.
            if (!ActiveObject.IsValid)
            {
                foreach (Csla.Validation.BrokenRule broken in ActiveObject.BrokenRulesCollection)
                {
                    ModelState.AddModelError(broken.Property, broken.Description);
                }
            }
            return View(ActiveObject);
        }

        public ActionResult OnCallback()
        {
            // Stores the posted ActiveTabIndex so later requests reopen the same tab. The
            // partial's name is the type name plus "TabControl", for example "User1TabControl".
            TabIndex = Request.Params["ActiveTabIndex"].ToString();
            return PartialView(typeof(T).Name + "TabControl", GetSelectedCostCenter());
        }

        public RedirectToRouteResult New()
        {
            // Starts a new record on the first tab and redirects to Properties with id -1.
            TabIndex = "0";
            if (ActiveObject == null)
                ActiveObject = GetSelectedCostCenter();

            return RedirectToAction("Properties", new {id = -1});
        }

        [ActionName("Properties")][AcceptVerbs(HttpVerbs.Post)]
        [Authorize]
        public ActionResult Properties(string submitButton, FormCollection form)
        {
            if (EntityType != null && !HasViewOrEditPermission(EntityType))
                throw new System.Exception(UserID + " does not have access to edit this page.");

            // The posted ActiveTab, when present, replaces the stored tab index. Otherwise the tab
            // kept in session decides which fields are read.
            if (!string.IsNullOrEmpty(form["ActiveTab"]))
                TabIndex = form["ActiveTab"];

            T                   aObj       = GetSelectedCostCenter();
            PropertyPageHelperModel<UserInfoModel>.PropertyPageInfo currentPPI = UserInfoModel.PropertyPageHelper.GetTabProperties(TabIndex);
            // Tab "0" saves the info fields and tab "1" the history fields. Any other index copies
            // nothing but still goes through validation and save.
            switch (TabIndex)
            {
                case "0"://Info
                    this.SaveInfoTab(currentPPI, aObj);
                    break;
                case "1"://History
                    this.SaveHistoryTab(currentPPI, aObj);
                    break;
            }
            ViewData.Model = ActiveObject;
            if (aObj.IsValid)
            {
                // Save returns the saved object, which replaces ActiveObject. The message is built
                // from the menu text and the new Id, giving "<menu text> 42 was updated." for Id
                // 42.
                ActiveObject = aObj.Save();
                UserTableInfo info = UserTableInfoList.GlobalList[typeof(T).Name];
                TempData["ObjectConfirm"] = string.Format(info.MenuItemText + " " + ActiveObject.Id + " was updated.");
            }
            else
            {
                // When the object is invalid nothing is saved, and the broken rules of
                // ActiveObject go into ModelState.
                foreach (Csla.Validation.BrokenRule broken in ActiveObject.BrokenRulesCollection)
                    ModelState.AddModelError(broken.Property, broken.Description);
            }
            ViewData["tabindex"] = TabIndex;
            return View(ActiveObject);
        }

        /// <summary>
        /// For each property on the tab, reads its editor value by name. The value is set through
        /// reflection only when T has a public instance property of that name. Property types not
        /// listed below are skipped.
        /// </summary>
        private void SaveHistoryTab(PropertyPageHelperModel<UserInfoModel>.PropertyPageInfo obj, T usr)
        {
            foreach (var prop in obj.Properties)
            {
                string value = DevExpress.Web.Mvc.EditorExtension.GetValue<string>(prop.PropertyName);
                var pi = ReflectHelper.GetProperty(typeof(T), prop.PropertyName,
                                                   System.Reflection.BindingFlags.Instance |
                                                   System.Reflection.BindingFlags.Public);
                if (pi != null)
                {
                    if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                        pi.SetValue(usr, value, null);
                    else if (pi.PropertyType.Equals(typeof(short)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToInt16(value), null);
                    else if (pi.PropertyType.Equals(typeof(int?)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToInt32(value), null);
                    else if (pi.PropertyType.Equals(typeof(byte?)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToByte(value), null);
                    else if (pi.PropertyType.Equals(typeof(decimal?)))//money
                    {
                        // An empty value or the text "null" clears the amount.
                        if (string.IsNullOrEmpty(value) || value == "null") pi.SetValue(usr, null, null);
                        else
                        {
                            decimal d;
                            if (decimal.TryParse(value, out d)) pi.SetValue(usr, d, null);
                            else
                            {
                                // If the plain parse fails, value.Remove(1) keeps only the first
                                // character, and Replace deletes every occurrence of it; "$12.50"
                                // becomes "12.50" before conversion.
                                value = value.Replace(value.Remove(1), string.Empty);//dollar or euro sign
                                pi.SetValue(usr, Convert.ToDecimal(value), null);    
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the info tab's properties the same way, handling string, short, int?, bool and
        /// bool?. Convert.ToBoolean accepts "true" or "false" in any case and turns null into
        /// false.
        /// </summary>
        private void SaveInfoTab(PropertyPageHelperModel<UserInfoModel>.PropertyPageInfo obj, T usr)
        {
            foreach (var prop in obj.Properties)
            {
                string value = DevExpress.Web.Mvc.EditorExtension.GetValue<string>(prop.PropertyName);
                var pi = ReflectHelper.GetProperty(typeof(T), prop.PropertyName,
                                                   System.Reflection.BindingFlags.Instance |
                                                   System.Reflection.BindingFlags.Public);
                if (pi != null)
                {
                    if (pi.PropertyType.Equals(typeof(string)) && pi.CanWrite)
                        pi.SetValue(usr, value, null);
                    else if (pi.PropertyType.Equals(typeof(short)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToInt16(value), null);
                    else if (pi.PropertyType.Equals(typeof(int?)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToInt32(value), null);
                    else if (pi.PropertyType.Equals(typeof(bool)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToBoolean(value), null);
                    else if (pi.PropertyType.Equals(typeof(bool?)) && pi.CanWrite)
                        pi.SetValue(usr, Convert.ToBoolean(value), null);
                }
            }
        }
    }
}
