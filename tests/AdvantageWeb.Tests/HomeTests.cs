/*
 * Follows one session through sign-in, the home page's site switch and sign-out. The employee
 * belongs to site A, so signing in must put A in the session. Switching to B must stick, while a
 * switch to a site that does not exist must redirect to Sites and leave B in the session. Logging
 * off must then leave no user.
 */
using System.Web;
using System.Web.Mvc;
using AdvantageWeb.Controllers;
using AdvantageWeb.Models;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>Sign in and out, the home page and its site switch.</summary>
    public class HomeTests
    {
        [Fact]
        public void Signing_in_starts_in_the_employees_site_and_home_switches_only_to_a_known_site()
        {
            string tag = Behind.Tag();
            SiteProfile a = Behind.NewSite(tag + "A"), b = Behind.NewSite(tag + "B");
            EMPLOYEE e = Behind.NewEmployee(tag, a.SiteID);
            // With no employee and no site, SignIn only sets up a session whose SiteId is null, so
            // the site checked after the account's SignIn comes from that action.
            Behind.SignIn(null, null);

            // The sign-in once the password and the licence passed.
            var account = Behind.Controller<AccountController>("LogOn");
            account.FormsService = new FormsAuthenticationService();
            // No password is given because SignIn is the step after the password and licence
            // checks; it must redirect to the Home controller.
            var signedIn = account.SignIn(new LogOnModel { UserName = e.Id }, null) as RedirectToRouteResult;
            Assert.Equal("Home", signedIn.RouteValues["controller"]);
            Assert.Equal(a.SiteID, HttpContext.Current.Session["SiteId"]);
            Assert.Equal(e.Id, ContextHelper.UserID);

            Assert.IsType<ViewResult>(Behind.Controller<HomeController>("Index", b.SiteID).Index(b.SiteID));
            Assert.Equal(b.SiteID, HttpContext.Current.Session["SiteId"]);
            // The tag is fresh for each run, so "NO" plus the tag names no site row.
            var unknown = (RedirectToRouteResult)Behind.Controller<HomeController>("Index", "NO" + tag).Index("NO" + tag);
            Assert.Equal("Sites", unknown.RouteValues["action"]);
            Assert.Equal(b.SiteID, HttpContext.Current.Session["SiteId"]);

            account = Behind.Controller<AccountController>("LogOff");
            account.FormsService = new FormsAuthenticationService();
            account.LogOff();
            Assert.Equal(string.Empty, ContextHelper.UserID);
        }
    }
}
