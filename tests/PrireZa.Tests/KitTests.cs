/*
 * Tests kit bills of materials for a serialized kit. NewSerializedKit builds every row the tests
 * need, in order. It saves a new crib, a stock component item with a bin of 10, and a serialized
 * kit item whose KIT line asks for 2 of the component. It then adds an empty bin for the kit and
 * one kit serial placed in that bin. One test fetches the BOM with no bin and checks that the
 * serial's bin and crib are used. The other records transfers against the serial and checks the
 * transfer totals of the component.
 */
using System;
using System.Linq;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's kit bill of materials for a serialized kit on the prireza database.</summary>
    public class KitTests
    {
        /// <summary>
        /// A serialized kit of two units of a stock component, with a bin of each in a new crib,
        /// and one kit serial in the kit's bin.
        /// </summary>
        private static ItemSerial NewSerializedKit(string tag, out STATION component)
        {
            // The crib row is saved before the bins that name it.
            short cribNo = FreeKeys.Crib();
            Crib crib = Crib.Create();
            crib.CribMember = cribNo;
            crib.Save();
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "C" + tag;
            item.ItemType = (short)ItemTypes.Stock;
            item.Save();
            component = STATION.Create();
            component.CribBin = cribNo + "-C" + tag;
            component.Crib = cribNo;
            component.Item = item.ItemNumber;
            component.BinQuantity = 10;
            component.Quantity = 10;
            // The saved bin is kept in the out parameter so callers read its stored Crib and Item.
            component = component.Save();
            INVENTRY kitItem = INVENTRY.Create();
            kitItem.ItemNumber = "K" + tag;
            kitItem.ItemType = (short)ItemTypes.Kit;
            // A value of 1 flags the kit item as serialized.
            kitItem.Serialized = 1;
            kitItem.Save();
            KIT line = KIT.Create();
            line.KitNumber = kitItem.ItemNumber;
            line.ItemNumber = item.ItemNumber;
            // Each kit needs 2 of the component.
            line.Quantity = 2;
            line.Save();
            STATION kitBin = STATION.Create();
            kitBin.CribBin = cribNo + "-K" + tag;
            kitBin.Crib = cribNo;
            kitBin.Item = kitItem.ItemNumber;
            kitBin.Save();
            ItemSerial serial = ItemSerial.Create();
            serial.SerialID = "S" + tag;
            serial.ItemNumber = kitItem.ItemNumber;
            serial.CribBin = kitBin.CribBin;
            // The serial sits in the kit's bin, not the component's bin, so the tests can tell the
            // two apart.
            return serial.Save();
        }

        [Fact]
        public void A_serialized_kits_BOM_fetched_without_a_bin_stands_in_the_serials_bin()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            STATION component;
            ItemSerial serial = NewSerializedKit(tag, out component);

            // The criteria give an empty bin along with the serial ID. With no bin given, the BOM
            // must take its bin from the serial.
            KitBOM bom = KitBOM.Get(new KitBOM.Criteria(serial.ItemNumber, string.Empty, 1, serial.SerialID));
            Assert.Equal(serial.CribBin, bom.CribBin);
            // The BOM's crib must match the crib of the bins made above, compared as an int.
            Assert.Equal((int)component.Crib, bom.Crib);
        }

        private static void AddTransfer(ItemSerial serial, string item, Transfers.TransferTypes type, int quantity)
        {
            // Records one transfer of the item under the kit serial, with the type stored as its
            // integer value.
            Transfers t = Transfers.Create();
            t.KitSerialId = serial.SerialID;
            t.ItemNumber = item;
            t.TransferType = (int)type;
            t.Quantity = quantity;
            t.Save();
        }

        [Fact]
        public void A_kit_components_announce_and_out_transfers_both_count()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            STATION component;
            ItemSerial serial = NewSerializedKit(tag, out component);
            // An Announce of 2 and an Out of 1 use different quantities, so each can be told apart
            // in the totals.
            AddTransfer(serial, component.Item, Transfers.TransferTypes.Announce, 2);
            AddTransfer(serial, component.Item, Transfers.TransferTypes.Out, 1);

            // ComputeTransfers asks the fetch to total the serial's transfers per component; this
            // time the serial's bin is given.
            KitBOM bom = KitBOM.Get(new KitBOM.Criteria(serial.ItemNumber, serial.CribBin, 1, serial.SerialID) { ComputeTransfers = true });
            KitEssence ke = bom.Components.Single(c => c.ItemNumber == component.Item);
            // The Announce of 2 counts as transferred in, and the Out of 1 as transferred out.
            Assert.Equal(2, ke.TransferQtyIn);
            Assert.Equal(1, ke.TransferQtyOut);
        }
    }
}
