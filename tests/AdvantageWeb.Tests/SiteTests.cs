/*
 * Checks that the site list view and the sites grid partial both model the signed-in employee's
 * site profiles, in the order GetSiteProfileList gives them, including a second site the employee
 * was not created on.
 */
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using AdvantageWeb.Controllers;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>The site list and its grid.</summary>
    public class SiteTests
    {
        [Fact]
        public void The_site_list_and_grid_show_the_employees_sites()
        {
            string tag = Behind.Tag();
            SiteProfile a = Behind.NewSite(tag + "A"), b = Behind.NewSite(tag + "B");
            EMPLOYEE e = Behind.NewEmployee(tag, a.SiteID);
            Behind.SignIn(e, a.SiteID);

            var list = (IList)((ViewResult)Behind.Controller<SiteController>("Sites").Sites()).Model;
            var ids = list.Cast<SiteProfile>().Select(s => s.SiteID).ToList();
            // Assert.Equal compares the two sequences element by element, so order counts as well
            // as membership.
            Assert.Equal(e.GetSiteProfileList().Select(s => s.SiteID), ids);
            Assert.Contains(a.SiteID, ids);
            Assert.Contains(b.SiteID, ids);

            var grid = (IList)((PartialViewResult)Behind.Controller<SiteController>("SitesGrid").SitesGrid()).Model;
            Assert.Equal(ids, grid.Cast<SiteProfile>().Select(s => s.SiteID));
        }
    }
}
