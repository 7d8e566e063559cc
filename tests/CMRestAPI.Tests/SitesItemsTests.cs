/*
 * Calls the sites and items controller actions on controllers prepared by RestSession.Behind,
 * after writing the rows they read. The site test builds the same filter both as a Criteria object
 * and from a query string, and expects the same count from each.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http.Results;
using CMRestAPI.Controllers;
using CMRestAPI.Models;
using CMRestAPI.Providers;
using CMRestBase.Models;
using ValviVik.PrireZa.Data;
using Xunit;
using Crib = ValviVik.PrireZa.Data.Crib;

namespace CMRestAPI.Tests
{
    /// <summary>Sites and items, from just behind CmAuthorize.</summary>
    public class SitesItemsTests
    {
        [Fact]
        public void A_site_is_listed_with_its_cribs_read_and_counted_also_by_a_query_string_filter()
        {
            string tag = RestSession.Tag();
            // A new site through SiteProfile is refused by the site licence (it stays in force), so
            // the row is written directly.
            Csla.WORMapper.SQLCommandParams.Execute("INSERT INTO SITEPROFILE (SITEID, SITENAME) VALUES ({0}, {1})", "Base", "S" + tag, "Plant " + tag);
            SiteProfile site = SiteProfile.Get("S" + tag);
            Crib crib = RestSession.NewCrib("P" + tag);
            crib.SiteID = site.SiteID;
            crib.Save();
            var controller = RestSession.Behind(new SitesController(), RestSession.NewEmployee(tag, "pw"), crib.CribMember);

            var criteria = new Criteria();
            // The filter key is qualified with its table name. The one crib saved with this site
            // makes the card's cribscount 1.
            criteria.filter["SITEPROFILE.SITEID"] = site.SiteID;
            var list = Assert.IsType<OkNegotiatedContentResult<List<SiteCard>>>(controller.GetList(criteria));
            SiteCard card = Assert.Single(list.Content);
            Assert.Equal("Plant " + tag, card.sitename);
            Assert.Equal(1, card.cribscount);
            Assert.Equal(site.SiteID, Assert.IsType<OkNegotiatedContentResult<SiteCard>>(controller.Get(site.SiteID)).Content.siteid);
            Assert.Equal(1, Assert.IsType<OkNegotiatedContentResult<int>>(controller.GetCount(criteria)).Content);
            // The same filter, written as filter[SITEPROFILE.SITEID] in a query string, must be
            // bound by CriteriaParameterBinding.Read into criteria that count the one site.
            var query = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/v1/mobile/sites/count?filter[SITEPROFILE.SITEID]=" + site.SiteID);
            Assert.Equal(1, Assert.IsType<OkNegotiatedContentResult<int>>(controller.GetCount(CriteriaParameterBinding.Read(query))).Content);
        }

        [Fact]
        public void Items_are_listed_by_supplier_read_and_counted()
        {
            string tag = RestSession.Tag();
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "I" + tag;
            item.Description1 = "Tap " + tag;
            item.Save();
            // The AltVendor row links the item to vendor "V" plus the tag, and GetList by that
            // supplier is expected to return exactly this item.
            AltVendor av = AltVendor.Create();
            av.ItemNumber = item.ItemNumber;
            av.VendorNumber = "V" + tag;
            av.Save();
            var controller = RestSession.Behind(new ItemsController(), RestSession.NewEmployee(tag, "pw"), null);

            var bySupplier = Assert.IsType<OkNegotiatedContentResult<List<Item>>>(controller.GetList("V" + tag, null, new Criteria()));
            Assert.Equal("Tap " + tag, Assert.Single(bySupplier.Content).description1);
            Assert.Equal(item.ItemNumber, Assert.IsType<OkNegotiatedContentResult<Item>>(controller.Get(item.ItemNumber)).Content.itemnumber);
            var criteria = new Criteria();
            criteria.filter["ITEMNUMBER"] = item.ItemNumber;
            // Counting with the ITEMNUMBER filter must return 1, the item saved above.
            Assert.Equal(1, Assert.IsType<OkNegotiatedContentResult<int>>(controller.GetCount(criteria)).Content);
        }
    }
}
