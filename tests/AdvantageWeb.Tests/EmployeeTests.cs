/*
 * Drives the employee controller as a signed-in editor would and checks the outcome in the
 * database. Each test makes a fresh tag, a site, an editor granted the view and edit employee
 * functions, and a second employee without rights, then signs the editor in through Behind. Every
 * action runs on a new request made by Behind.Request, whose values stand for what the page posts.
 */
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using AdvantageWeb.Controllers;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>The employee grid and property page.</summary>
    public class EmployeeTests
    {
        [Fact]
        public void The_grid_lists_the_sites_employees_and_the_name_tab_saves_a_changed_name()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            EMPLOYEE user = Behind.NewEmployee(tag, site.SiteID, "Employee:View Employee", "Employee:Edit Employee");
            EMPLOYEE other = Behind.NewEmployee(tag + "O", site.SiteID);
            Behind.SignIn(user, site.SiteID);

            // The Employees action hands its rows over as the view model. Both sides are sorted
            // because only the set is checked, and it must be exactly these two, so the grid has
            // to leave out the employees of other sites in the shared database.
            var grid = (IList)Behind.Controller<EmployeeController>("Employees").Employees().Model;
            Assert.Equal(new[] { user.Id, other.Id }.OrderBy(x => x), grid.Cast<EMPLOYEE>().Select(x => x.Id).OrderBy(x => x));

            // The edited fields travel as request values, because the editors read them back from
            // the request; the form collection passed to Properties carries only ActiveTab, 0
            // here.
            Behind.Request(Behind.Values("Id", other.Id, "LastName", "Renamed" + tag, "FirstName", "Bo", "EmployeeInactive", "False"));
            var page = (ViewResult)Behind.Controller<EmployeeController>("Properties", other.Id)
                .Properties(new FormCollection(Behind.Values("ActiveTab", "0")));
            Assert.True(page.ViewData.ModelState.IsValid);
            EMPLOYEE saved = EMPLOYEE.Get(other.Id);
            Assert.Equal("Renamed" + tag, saved.LastName);
            Assert.Equal("Bo", saved.FirstName);
        }

        [Fact]
        public void A_password_set_on_the_page_signs_in_once_the_employee_is_saved()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            EMPLOYEE user = Behind.NewEmployee(tag, site.SiteID, "Employee:View Employee", "Employee:Edit Employee");
            EMPLOYEE other = Behind.NewEmployee(tag + "O", site.SiteID);
            Behind.SignIn(user, site.SiteID);

            Behind.Request(Behind.Values("VerifyPassword", "pw" + tag));
            // SavePassword only posts the password. The Properties save that follows, with the
            // employee's names posted unchanged, is the step after which the test expects the
            // password to sign in.
            Behind.Controller<EmployeeController>("SavePassword", other.Id).SavePassword(other.Id);
            Behind.Request(Behind.Values("Id", other.Id, "LastName", other.LastName, "FirstName", other.FirstName, "EmployeeInactive", "False"));
            Behind.Controller<EmployeeController>("Properties", other.Id).Properties(new FormCollection(Behind.Values("ActiveTab", "0")));

            Assert.True(ValviVik.PrireZa.BOL.WxUser.WxCredential.Create(other.Id, "pw" + tag).IsValid);
            // The wrong password must fail too, so a credential check that accepts any password
            // does not pass.
            Assert.False(ValviVik.PrireZa.BOL.WxUser.WxCredential.Create(other.Id, "wrong").IsValid);
        }
    }
}
