/*
 * Serves the User2 pages through UserController. User2 enforces view-or-edit permission, titles
 * the page from the user table's menu text, clears the stored session object and shows the site's
 * grid. Transactions gives the selected record's transactions as a partial.
 */
using System.Collections;
using System.Web.Mvc;
using PrireZa.Web.Base.UI.Controllers;
using PrireZa.Web.Base.Util.Helper;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;


namespace AdvantageWeb.Controllers
{
    public class User2Controller : UserController<User2Controller, User2>
    {
        [Authorize][LicenseSecurity]
        public ViewResult User2()
        {
            if (EntityType != null && !HasViewOrEditPermission(EntityType))
                throw new System.Exception(UserID + " does not have access to view this page.");

            UserTableInfo info;

            // The lookup is keyed by the entity type's name; a null result leaves the title unset.
            info = UserTableInfoList.GlobalList[EntityType.Name];
            if (info != null)
                ViewData["Title"] = info.MenuItemText;

            // Drops any record kept in session from an earlier page.
            Session[OBJECT_SESSION_KEY] = null;
            return View(GetUserGrid());
        }

        public ActionResult Transactions()
        {
            IList data = null;
            // The selected record is fetched only when ActiveObject is empty.
            if (ActiveObject == null)
                ActiveObject = GetSelectedCostCenter();
            data = ActiveObject.TransactionList;
            return this.PartialView(data);
        }
    }
}
