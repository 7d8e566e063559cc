/*
 * Tests the crib bin controller's actions by calling them directly. SignedInWithBin gives each
 * test its own site, crib, item and bin under a fresh tag, and signs in a new employee of that
 * site. Each action reads the values passed to Behind.Request before the controller is built, so
 * every test sets those values first. The tests then check the action's model and the bin read
 * back with STATION.Get. In the quantity and lot tests an earlier Yes call opens a quantity
 * change, and the later Properties save or LotNo call depends on that open change.
 */
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using AdvantageWeb.Controllers;
using PrireZa.Web.Base;
using ValviVik.PrireZa.Data;
using Xunit;

namespace AdvantageWeb.Tests
{
    /// <summary>The crib bin grid and its property page.</summary>
    public class CribBinTests
    {
        /// <summary>A bin of a new item holding quantity, in a crib of a new site whose employee is signed in.</summary>
        private static STATION SignedInWithBin(string tag, int quantity)
        {
            SiteProfile site = Behind.NewSite(tag);
            Crib crib = Behind.NewCrib(site.SiteID);
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "I" + tag;
            item.Save();
            STATION bin = STATION.Create();
            // The key joins the crib number and the tag with a dash. For example, crib 12 and tag
            // ab12cd34 give 12-ab12cd34, so each tag has a bin key of its own.
            bin.CribBin = crib.CribMember + "-" + tag;
            bin.Crib = crib.CribMember;
            bin.Bin = tag;
            bin.Item = item.ItemNumber;
            bin.BinQuantity = quantity;
            bin.Quantity = quantity;
            bin.Save();
            // Signing in comes last, as an employee of the new site, after the bin is already
            // stored.
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);
            return bin;
        }

        [Fact]
        public void The_grid_lists_the_sites_bins_and_the_property_page_saves_a_changed_field()
        {
            string tag = Behind.Tag();
            STATION bin = SignedInWithBin(tag, 0);

            // The grid's model is read as an IList. The check that it holds exactly this one bin
            // depends on the site and crib being new.
            var grid = (IList)Behind.Controller<CribBinController>("Bins").Bins().Model;
            Assert.Equal(new[] { bin.CribBin }, grid.Cast<STATION>().Select(s => s.CribBin).ToArray());

            // BinCapacity is posted as the text 40. The save is then run with ActiveTab 0, the
            // first tab.
            Behind.Request(Behind.Values("Bin", tag, "Item", bin.Item, "Comments", "moved " + tag, "BinCapacity", "40"));
            var page = (ViewResult)Behind.Controller<CribBinController>("Properties", bin.CribBin)
                .Properties("Save", new FormCollection(Behind.Values("ActiveTab", "0")));
            // Both the page's model and a fresh read from the store are checked, so the change is
            // both shown and written. The text 40 is read back as the number 40.
            Assert.Equal("moved " + tag, ((STATION)page.Model).Comments);
            STATION saved = STATION.Get(bin.CribBin);
            Assert.Equal("moved " + tag, saved.Comments);
            Assert.Equal(40, saved.BinCapacity);
        }

        [Fact]
        public void A_post_without_a_tab_saves_the_first_tab_whatever_tab_another_user_posted()
        {
            // Bin a is saved first with ActiveTab 1. Bin b's save then posts an empty form with no
            // ActiveTab and must still write the first tab's Comments, so the tab posted for a
            // must not carry over to b.
            string tagA = Behind.Tag(), tagB = Behind.Tag();
            STATION a = SignedInWithBin(tagA, 0);
            Behind.Request(Behind.Values("MinOrder", "5"));
            Behind.Controller<CribBinController>("Properties", a.CribBin).Properties("Save", new FormCollection(Behind.Values("ActiveTab", "1")));

            STATION b = SignedInWithBin(tagB, 0);
            Behind.Request(Behind.Values("Bin", tagB, "Item", b.Item, "Comments", "moved " + tagB));
            Behind.Controller<CribBinController>("Properties", b.CribBin).Properties("Save", new FormCollection());
            Assert.Equal("moved " + tagB, STATION.Get(b.CribBin).Comments);
        }

        [Fact]
        public void The_quantity_changer_sets_the_bins_quantity_when_the_page_is_saved()
        {
            string tag = Behind.Tag();
            STATION bin = SignedInWithBin(tag, 10);

            // The q value is a JSON object that names the bin, the new quantity 7 and a comment.
            Behind.Request(Behind.Values("q", "{\"CribBin\":\"" + bin.CribBin + "\",\"NewBinQuantity\":7,\"Comment\":\"counted\"}"));
            var changed = Behind.Controller<CribBinController>("Yes", bin.CribBin).Yes();
            // Yes does not answer with a view. It redirects to the Properties action.
            Assert.Equal("Properties", changed.RouteValues["action"]);

            Behind.Request(Behind.Values("Bin", tag, "Item", bin.Item));
            Behind.Controller<CribBinController>("Properties", bin.CribBin).Properties("Save", new FormCollection(Behind.Values("ActiveTab", "0")));
            // The quantity reaches the stored bin only through this later page save, moving from
            // 10 to 7.
            Assert.Equal(7, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void The_lot_numbers_page_lists_the_items_lots_while_a_quantity_change_is_open()
        {
            string tag = Behind.Tag();
            STATION bin = SignedInWithBin(tag, 10);
            // Two lots are made: one for the bin's item, and one for an item O plus the tag that
            // has no bin. The list can therefore be checked to hold only the bin item's lot.
            foreach (string item in new[] { bin.Item, "O" + tag })
            {
                LotNumber lot = LotNumber.Create();
                lot.LotNumberMember = "L" + item;
                lot.LotItemNumber = item;
                lot.Save();
            }

            Behind.Request(Behind.Values("q", "{\"CribBin\":\"" + bin.CribBin + "\",\"NewBinQuantity\":7}"));
            Behind.Controller<CribBinController>("Yes", bin.CribBin).Yes();

            // The LotNo call posts no values and runs while the change opened by Yes is still
            // pending.
            Behind.Request(Behind.Values());
            var lots = (IList)((PartialViewResult)Behind.Controller<CribBinController>("LotNo", bin.CribBin).LotNo()).Model;
            Assert.Equal(new[] { "L" + bin.Item }, lots.Cast<LotNumber>().Select(l => l.LotNumberMember).ToArray());
        }

        [Fact]
        public void The_bin_grids_add_refuses_a_bin_in_a_crib_that_does_not_exist()
        {
            // No crib is made. The test expects FreeKeys.Crib to give a crib number that no crib
            // row has.
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);
            short crib = PrireZa.Tests.FreeKeys.Crib();
            string key = crib + "-" + tag;

            Behind.Request(Behind.Values("CribBin", key, "Crib", crib.ToString(), "Bin", tag));
            CribBinController c = Behind.Controller<CribBinController>("AddNewGridPage");
            // The STATION is bound the way MVC binds an action parameter named obj.
            // FallbackToEmptyPrefix lets posted names without that prefix fill the model.
            ModelBindingContext binding = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(STATION)),
                ModelName = "obj",
                ModelState = c.ViewData.ModelState,
                ValueProvider = ValueProviderFactories.Factories.GetValueProvider(c.ControllerContext),
                FallbackToEmptyPrefix = true
            };
            c.AddNewGridPage((STATION)new CMModelBinder().BindModel(c.ControllerContext, binding));
            // The refusal is checked only by finding no bin under the key afterwards.
            Assert.Null(STATION.Get(key));
        }
    }
}
