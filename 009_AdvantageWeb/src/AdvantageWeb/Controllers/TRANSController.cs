/*
 * Lists transactions limited to the cribs the current user may see at the current site.
 * Transactions renders the full page after a permission check, and GridPage renders the grid
 * partial. Both take their rows from GetTransactions.
 */
using System.Collections;
using System.Web.Mvc;
using PrireZa.Web.Base.UI.Controllers;
using PrireZa.Web.Base.Util.Helper;
using PrireZa.Web.Base.UI;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;


namespace AdvantageWeb.Controllers
{
    public class TRANSController : BaseController
    {
        #region Properties

        /// <summary>
        /// Names TRANS as the type whose view-or-edit permission guards the page.
        /// </summary>
        protected override System.Type ObjectType
        {
            get { return typeof(TRANS); }
        }

        #endregion
        #region Action Methods

        [Authorize]
        [LicenseSecurity]
        public ViewResult Transactions()
        {
            // A user without view or edit permission on TRANS gets an exception instead of the
            // page.
            if (ObjectType != null && !HasViewOrEditPermission(ObjectType))
                throw new System.Exception(UserID + " does not have access to view this page.");
            return View(GetTransactions());
        }

        #endregion

        private IList GetTransactions()
        {
            IList data         = null;
            // Builds a filter on the TRANS.CRIB column from SiteID and UserID, then loads the
            // TRANS lookup list through it.
            var   cribListData = SiteFilterHelper.GetCribListFilter(SiteID, UserID, "TRANS.CRIB");
            data = ObjectListFactory.GetLookupList(typeof(TRANS), cribListData);
          
            return data;
        }

        public ActionResult GridPage()
        {
            return this.PartialView(GetTransactions());
        }

    }
}
