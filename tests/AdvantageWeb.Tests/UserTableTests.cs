/*
 * Checks the User1 controller for an employee granted User1:View and User1:Edit. Three rows are
 * written, two on the signed-in site and one on another. The grid must show only the site's two
 * rows. The property page's Save must then store a changed name on the first of them.
 */
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using AdvantageWeb.Controllers;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>A user table's grid and property page (User1, as User2..User6).</summary>
    public class UserTableTests
    {
        [Fact]
        public void The_grid_lists_the_sites_rows_and_the_info_tab_saves_a_changed_name()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag), other = Behind.NewSite(tag + "O");
            foreach (string s in new[] { site.SiteID, site.SiteID, other.SiteID })
            {
                User1 u = User1.Create();
                u.Id = "U" + Behind.Tag();
                u.UserSiteID = s;
                u.Name = "Row " + tag;
                u.Save();
            }
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID, "User1:View", "User1:Edit"), site.SiteID);

            var grid = ((IList)Behind.Controller<User1Controller>("User1").User1().Model).Cast<User1>().ToList();
            Assert.Equal(2, grid.Count);
            Assert.All(grid, u => Assert.Equal(site.SiteID, u.UserSiteID));

            string id = grid[0].Id;
            // The edited fields go in as request values before the controller is built, while
            // Properties itself gets only the "Save" action and active tab 0.
            Behind.Request(Behind.Values("Id", id, "UserSiteID", site.SiteID, "Name", "Renamed " + tag, "UserInactive", "False"));
            var page = (ViewResult)Behind.Controller<User1Controller>("Properties", id)
                .Properties("Save", new FormCollection(Behind.Values("ActiveTab", "0")));
            Assert.True(page.ViewData.ModelState.IsValid);
            // Reading the row back from the store shows the save reached it, not only that the
            // model state was valid.
            Assert.Equal("Renamed " + tag, User1.Get(id).Name);
        }
    }
}
