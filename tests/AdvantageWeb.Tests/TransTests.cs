/*
 * Seeds three issue transactions, two on a crib of the signed-in site and one on a crib of another
 * site, then checks that the transactions grid returns only the two on the site's crib.
 */
using System.Collections;
using System.Linq;
using AdvantageWeb.Controllers;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>The transactions grid.</summary>
    public class TransTests
    {
        [Fact]
        public void The_grid_lists_the_transactions_of_the_sites_cribs_only()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag), other = Behind.NewSite(tag + "O");
            Crib crib = Behind.NewCrib(site.SiteID), otherCrib = Behind.NewCrib(other.SiteID);
            // The site's crib appears twice, so the expected count of 2 differs from both one row
            // and the three rows written.
            foreach (Crib c in new[] { crib, crib, otherCrib })
            {
                TRANS t = TRANS.Create();
                t.Crib = c.CribMember;
                t.CribBin = c.CribMember + "-" + tag;
                t.Item = "I" + tag;
                t.Quantity = 2;
                t.TypeDescription = "ISSUE";
                t.Save();
            }
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);

            var grid = (IList)Behind.Controller<TRANSController>("Transactions").Transactions().Model;
            Assert.Equal(2, grid.Count);
            Assert.All(grid.Cast<TRANS>(), t => Assert.Equal(crib.CribMember, t.Crib));
        }
    }
}
