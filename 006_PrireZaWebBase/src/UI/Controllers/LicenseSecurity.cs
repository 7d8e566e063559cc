/*
 * Checks licensing after each action it decorates, identifying the browser by a long-lived
 * LicenseID cookie that holds a GUID. The static Site field remembers the last session site across
 * all requests, and a change of site releases the license cookie before LicensingHelper checks the
 * license. A failed check throws an exception carrying the helper's message.
 */
using PrireZa.Web.Base.Security;
using System;
using System.Web.Mvc;
using System.Web;
using ValviVik.PrireZa.BOL;

namespace PrireZa.Web.Base.UI.Controllers
{
    public class LicenseSecurity : ActionFilterAttribute
    {
        /// <summary>
        /// Static, so a single value is shared by every request and every filter instance.
        /// </summary>
        private static string Site;

        /// <summary>
        /// Method for checking licensing. Function creates appropriate cookie if need.
        /// </summary>
        /// <param name="filterContext">MVC Context</param>
        public void GetLicense(ActionExecutedContext filterContext)
        {

            string strErrorMessage;
            Guid clientId = GetClientId(filterContext);

            // APPID is written to session on every check, before the license is evaluated.
            filterContext.HttpContext.Session["APPID"] = ContextHelper.ApplicationRoleType.AttendantLogin;

            string siteId = filterContext.HttpContext.Session["SiteId"] as string;

            // The cookie is released only when an earlier site was recorded and differs from the
            // current one; the first call just records the site.
            if (!String.IsNullOrEmpty(Site) && Site != siteId)
                LicensingHelper.LicenseManager.ReleaseCookie(true);

            Site = siteId;


            bool flag = LicensingHelper.CheckLicensing(clientId, out strErrorMessage);

            if (!flag)
                throw new Exception(strErrorMessage);
        }

        /// <summary>
        /// Method for getting cookie with license information.
        /// </summary>
        /// <param name="filterContext">Current MVC context</param>
        public static Guid GetClientId(ControllerContext filterContext)
        {
            // With no cookie, a new GUID is issued with a 50-year expiry on the forms cookie path
            // and used right away for this request.
            if (filterContext.HttpContext.Request.Cookies["LicenseID"] == null)
            {
                Guid licenseId = Guid.NewGuid();
                HttpCookie currentUserCookie = new HttpCookie("LicenseID", licenseId.ToString());
                currentUserCookie.Expires = DateTime.Now.AddYears(50);
                currentUserCookie.Path = System.Web.Security.FormsAuthentication.FormsCookiePath;
                filterContext.HttpContext.Response.Cookies.Add(currentUserCookie);
                return licenseId;
            }
            else
            {
                // The stored cookie value has to be a GUID string, because the Guid constructor
                // parses it.
                Guid licenseId = new Guid((filterContext.HttpContext.Request.Cookies["LicenseID"].Value));
                return licenseId;
            }
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
        }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            // Licensing is checked only after the action has run, and the base handler is called
            // afterwards.
            GetLicense(filterContext);
            base.OnActionExecuted(filterContext);
        }
    }
}
