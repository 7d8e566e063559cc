using System;
using System.Web.Mvc;
using System.Web.Routing;
using AdvantageWeb.Models;
using PrireZa.Web.Base.Security;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;

namespace AdvantageWeb.Controllers
{
    /// <summary>
    /// Sign in and out: the sign-in page that [Authorize] sends to (Web.config loginUrl
    /// ~/Account/LogOn). The password is checked by the membership service (the business
    /// layer's credential), then the licence as LicenseSecurity checks it, before the sign-in
    /// cookie is handed out; a signed-in employee starts in the site of his record.
    /// </summary>
    public class AccountController : Controller
    {
        public IFormsAuthenticationService FormsService { get; set; }
        public IMembershipService MembershipService { get; set; }

        protected override void Initialize(RequestContext requestContext)
        {
            if (FormsService == null) { FormsService = new FormsAuthenticationService(); }
            if (MembershipService == null) { MembershipService = new AccountMembershipService(); }

            base.Initialize(requestContext);
        }

        public ActionResult LogOn()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LogOn(LogOnModel model, string returnUrl)
        {
            if (ModelState.IsValid)
            {
                string error = MembershipService.GetLoginErrorMessage(model);
                if (error == null)
                {
                    // The licence, checked as LicenseSecurity checks it (with the application
                    // role it sets); a check that throws is a refusal too, shown here.
                    Session["APPID"] = ContextHelper.ApplicationRoleType.AttendantLogin;
                    bool licensed = false;
                    try
                    {
                        licensed = LicensingHelper.CheckLicensing(PrireZa.Web.Base.UI.Controllers.LicenseSecurity.GetClientId(ControllerContext), out error);
                    }
                    catch (Exception e)
                    {
                        error = e.Message;
                    }
                    if (licensed)
                        return SignIn(model, returnUrl);
                }
                ModelState.AddModelError("", error);
            }

            // If we got this far, something failed, redisplay form
            return View(model);
        }

        /// <summary>
        /// Signs the employee in, once his password and the licence passed: the sign-in cookie,
        /// the employee as principal, his site.
        /// </summary>
        [NonAction]
        public ActionResult SignIn(LogOnModel model, string returnUrl)
        {
            FormsService.SignIn(model.UserName, model.RememberMe);

            EMPLOYEE emp = EMPLOYEE.Get(model.UserName);
            WxPrincipal.Login(WxIdentity.GetUserIdentity(emp));
            Session["SiteId"] = emp.EmployeeSiteID;

            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Home");
        }

        public ActionResult LogOff()
        {
            FormsService.SignOut();
            WxPrincipal.Logout();
            Session.Abandon();

            return RedirectToAction("LogOn");
        }
    }
}
