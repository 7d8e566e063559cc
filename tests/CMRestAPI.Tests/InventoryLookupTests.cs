/*
 * Exercises the crib, crib-bin and vending lookup actions of the REST controllers, each behind a
 * RestSession for a new employee and crib. NewBin writes an item described "Drill <tag>" and one
 * bin of it keyed "<crib>-<tag>". One test filters the crib list by name, checks its bin count and
 * changes the crib type. Another creates a bin, updates its sensor fields and counts the bins. The
 * last lists vending bins for a session of the vending-machine device type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http.Results;
using CMRestAPI.Controllers;
using CMRestAPI.Models;
using CMRestBase.Models;
using ValviVik.PrireZa.Data;
using Xunit;
using Station = CMRestAPI.Controllers.Station;
using Crib = ValviVik.PrireZa.Data.Crib;

namespace CMRestAPI.Tests
{
    /// <summary>Cribs, crib bins and the vending bin list, from just behind CmAuthorize.</summary>
    public class InventoryLookupTests
    {
        private static STATION NewBin(Crib crib, string tag, int quantity)
        {
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "I" + tag;
            item.Description1 = "Drill " + tag;
            item.Save();
            STATION bin = STATION.Create();
            bin.CribBin = crib.CribMember + "-" + tag;
            bin.Crib = crib.CribMember;
            // Bin holds the tag, so the key is the crib member, a dash and the bin, matching how
            // the created bin is looked up below.
            bin.Bin = tag;
            bin.Item = item.ItemNumber;
            bin.BinQuantity = quantity;
            bin.Quantity = quantity;
            return bin.Save();
        }

        [Fact]
        public void The_crib_list_counts_the_bins_and_set_crib_type_changes_the_crib()
        {
            string tag = RestSession.Tag();
            Crib crib = RestSession.NewCrib("C" + tag);
            NewBin(crib, tag, 4);
            var controller = RestSession.Behind(new CribsController(), RestSession.NewEmployee(tag, "pw"), crib.CribMember);

            var criteria = new Criteria();
            // The crib was named "C" + tag, so the NAME filter leaves this crib alone in the list,
            // and it has the one bin written.
            criteria.filter["NAME"] = "C" + tag;
            var list = Assert.IsType<OkNegotiatedContentResult<List<CribCard>>>(controller.GetList(criteria));
            CribCard card = Assert.Single(list.Content);
            Assert.Equal(crib.CribMember, card.cribmember);
            Assert.Equal(1, card.binscount);

            Assert.IsType<OkNegotiatedContentResult<bool>>(controller.SetCribType(crib.CribMember, 2, crib.CribMember));
            // The crib is read back from the store to show SetCribType saved type 2.
            Assert.Equal(2, Crib.Get(crib.CribMember).CribType);
        }

        [Fact]
        public void A_bin_is_created_its_approximate_quantity_updated_and_it_is_counted()
        {
            string tag = RestSession.Tag();
            Crib crib = RestSession.NewCrib("B" + tag);
            STATION stocked = NewBin(crib, tag, 5);
            var controller = RestSession.Behind(new CribBinsController(), RestSession.NewEmployee(tag, "pw"), crib.CribMember);

            // Create answers 201 Created, and the new row's key is built from crib and bin as
            // "<crib>-N<tag>".
            var created = Assert.IsType<NegotiatedContentResult<Station>>(controller.Create(new Station { crib = crib.CribMember, bin = "N" + tag, item = stocked.Item, binquantity = 0 }));
            Assert.Equal(HttpStatusCode.Created, created.StatusCode);
            STATION row = STATION.Get(crib.CribMember + "-N" + tag);
            Assert.NotNull(row);
            Assert.Equal(stocked.Item, row.Item);

            // sensorcapacity 9 and estbinquantity 3 land in SensorCapacity and ApproximateQuantity
            // of the stocked bin.
            Assert.IsType<OkResult>(controller.UpdateAprroxQty(new List<StationAprroxQtyDto> { new StationAprroxQtyDto { cribbin = stocked.CribBin, sensorcapacity = 9, estbinquantity = 3 } }));
            Assert.Equal(3, STATION.Get(stocked.CribBin).ApproximateQuantity);
            Assert.Equal(9, STATION.Get(stocked.CribBin).SensorCapacity);

            var count = Assert.IsType<OkNegotiatedContentResult<int>>(controller.GetCount(new Criteria(), null, crib.CribMember));
            // The crib now holds two bins, the stocked one and the created one; the transfer count
            // includes only one of them.
            Assert.Equal(2, count.Content);
            var transfer = Assert.IsType<OkNegotiatedContentResult<int>>(controller.GetBinsCountForTransfers(new Criteria(), null, crib.CribMember));
            Assert.Equal(1, transfer.Content);
        }

        [Fact]
        public void The_vending_bin_list_gives_the_crib_bins_with_their_vending_fields()
        {
            string tag = RestSession.Tag();
            Crib crib = RestSession.NewCrib("V" + tag);
            STATION bin = NewBin(crib, tag, 7);
            // The session is given the VendingMachine device type for the vending list.
            var controller = RestSession.Behind(new CribBinsController(), RestSession.NewEmployee(tag, "pw"), crib.CribMember, DeviceRouting.DeviceTypes.VendingMachine);

            var result = controller.VendingGetList(new Criteria(), null, crib.CribMember, true);
            var stations = ((OkNegotiatedContentResult<IEnumerable<Station>>)result).Content.ToList();
            Station s = Assert.Single(stations);
            Assert.Equal(bin.CribBin, s.cribbin);
            Assert.Equal(7, s.binquantity);
            Assert.Equal("Drill " + tag, s.description1);
            // The item was made without serialisation, so the vending field isserialized reads
            // false.
            Assert.False(s.isserialized);
        }
    }
}
