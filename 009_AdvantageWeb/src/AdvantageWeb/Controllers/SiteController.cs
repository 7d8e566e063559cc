/*
 * Chooses the site a user works in. Sites shows a chooser when the employee has more than one site
 * profile. Otherwise it stores the single site in Session["SiteId"] and redirects to Home/Index.
 * SitesGrid renders the same list as a grid partial. Both read the list through GetSites, which
 * loads the employee by UserID and returns that employee's site profile list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PrireZa.Web.Base.UI.Controllers;
using Csla.WORMapper;
using PrireZa.Web.Base.Util.Helper;
using MvcSiteMapProvider;
using ValviVik.PrireZa.Data;


namespace AdvantageWeb.Controllers
{
    public class SiteController : BaseController
    {
        [Authorize]
        public ActionResult Sites()
        {
            var sites = this.GetSites(UserID);
            // With exactly one profile the user goes straight on; with none, an
            // InvalidOperationException ends the request.
            if (sites.Count > 1)
                return View(sites);
            else
            {
                IList<SiteProfile> siteCol = sites as IList<SiteProfile>;

                if (siteCol.Count == 0)
                    throw new InvalidOperationException("This user does not have any access to any cribs within this site, contact your administrator and have them assign a valid SiteID or grant access to cribs within this site.");
                // The site is kept in session and is also passed to Home/Index as the SiteId route
                // value.
                Session["SiteId"] = siteCol[0].SiteID;
                return RedirectToAction("Index", "Home", new {SiteId = siteCol[0].SiteID});
            }
        }

        public ActionResult SitesGrid()
        {
            return PartialView(GetSites(UserID));
        }

        /// <summary>
        /// Returns the profile list as fetched. The filter text built alongside lists the site IDs,
        /// so sites 3 and 7 give "EMPLOYEESITEID IN (3,7)".
        /// </summary>
        private IList GetSites(string UserID)
        {
            var empInfo = WORMapperBusinessBase<EMPLOYEE>.Get(UserID);
            string empSite = empInfo.EmployeeSiteID;
            var    all     = empInfo.GetSiteProfileList() as IList;
            var    allList = all as IList<SiteProfile>;

            SQLFilterBuilder Filter = new SQLFilterBuilder();

            if (allList.Count > 1)
            {
                foreach (SiteProfile s in allList)
                {
                    Filter.AppendFormat("{0},", s.SiteID);
                }

                // Removes the trailing comma left by the loop before the list is wrapped in the IN
                // clause.
                Filter.Remove(Filter.Length - 1, 1);
                Filter.Insert(0, "EMPLOYEESITEID IN (");
                Filter.Append(")");

            }
            else
            {
                // One profile gives an equality test; with none the ID is empty, giving
                // "EMPLOYEESITEID=".
                Filter.AppendFormat("EMPLOYEESITEID={0}", (allList.Count == 0 ? string.Empty : allList[0].SiteID));    
            }
            
            return all;
        }
    }
}
