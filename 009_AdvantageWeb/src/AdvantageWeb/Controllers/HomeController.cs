/*
 * Returns the About, home and site map views behind a license filter; the home action can also set
 * the session's current site from an id the signed-in employee has.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using MvcSiteMapProvider;
using MvcSiteMapProvider.Filters;
using System.Web.Security;
using PrireZa.Web.Base.UI.Controllers;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;

namespace AdvantageWeb.Controllers
{
    public class HomeController : BaseController
    {
        #region Actions
        /// <summary>
        /// Displays a view of About page
        /// </summary>
        /// <returns></returns>
        [LicenseSecurity]
        public ActionResult About()
        {
            return View();
        }
        [SiteMapTitle("Home")]
        [Authorize]
        [LicenseSecurity]
        public ActionResult Index(string id)
        {
            // With no id, the stored site stays as it was and the view renders directly.
            if (!string.IsNullOrEmpty(id))
            {
                var user = EMPLOYEE.Get(UserID);
                var sites = user.GetSiteProfileList();
                SiteProfile site = SiteProfile.Get(id);
                // If the user's site list does not contain it, the user goes to the site chooser
                // and Session is left unchanged.
                if (sites.Contains(site))
                    Session["SiteId"] = id;
                else
                    return RedirectToAction("Sites", "Site");
            }
            return View();
        }
        [Authorize]
        [LicenseSecurity]
        public ActionResult SiteMap()
        {
            return View();
        }

        #endregion
    }
}
