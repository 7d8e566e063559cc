/*
 * Exercises the count, purchase, blanket order copy, scrap and receiving objects the way their
 * controllers use them. Each test works on a stock item and a bin holding 10, made by NewBin under
 * a fresh tag. The objects are filled in, checked with IsValid (its broken rules serving as the
 * failure message) and saved. The tests then read the stored bin, transactions, orders and lines
 * back to check the effect. ContextHelper.ApplicationRole is set before the count, scrap and
 * receiving saves.
 */
using System;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.API;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Managers.Receiving;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The count and purchase jobs through the business layer, as the REST service calls it.</summary>
    public class CountPurchaseTests
    {
        private static STATION NewBin(string tag, out INVENTRY item)
        {
            // The crib number is random, from 32000 to 32766, near the top of the short range. A
            // crib is made only if none already has that number, so tests may share a crib, while
            // the tag keeps each bin key distinct.
            short cribNo = (short)new Random().Next(32000, 32767);
            if (Crib.Get(cribNo) == null)
            {
                Crib crib = Crib.Create();
                crib.CribMember = cribNo;
                crib.Save();
            }
            item = INVENTRY.Create();
            item.ItemNumber = "P" + tag;
            item.ItemType = (short)ItemTypes.Stock;
            // The stored copy returned by Save is handed back through item.
            item = item.Save();
            STATION bin = STATION.Create();
            bin.CribBin = cribNo + "-" + tag;
            bin.Crib = cribNo;
            bin.Item = item.ItemNumber;
            // BinQuantity and Quantity both start at 10, the figure the counts, scraps and
            // receipts below are measured from.
            bin.BinQuantity = 10;
            bin.Quantity = 10;
            return bin.Save();
        }

        [Fact]
        public void A_cycle_count_sets_the_bin_records_a_count_and_clears_the_scheduled_count()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item;
            STATION bin = NewBin(tag, out item);
            // An ItemInventory row for the bin stands for the scheduled count. Its presence is
            // checked first, so its absence at the end shows the count cleared it.
            ItemInventory.Create(bin).Save();
            Assert.NotNull(ItemInventory.Get(bin.CribBin));

            // as CountController.Submit: one changer per count, all saved in one API adjust set
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            // One BinQuantityChanger per counted bin goes into the ApiAdjustSet's list, and the
            // set's Save writes them together.
            ApiAdjustSet set = ApiAdjustSet.Create();
            BinQuantityChanger changer = BinQuantityChanger.Create(STATION.Get(bin.CribBin));
            // The count moves the bin from 10 to 7 and is marked as an electronic count.
            changer.NewBinQuantity = 7;
            changer.CountOptions = InventoryManager.CountFlags.ElectronicCount;
            changer.CountDateTime = DateTime.Now;
            Assert.True(changer.IsValid, changer.BrokenRulesCollection.ToString());
            set.ApiAdjustList.Add(changer);
            set.Save();

            Assert.Equal(7, STATION.Get(bin.CribBin).BinQuantity);
            // The COUNT transaction is found by bin and type, taking the first by TRANSNUMBER.
            TRANS t = TRANS.GetFirst("CRIBBIN={0} AND TYPEDESCRIPTION={1}", "TRANSNUMBER", bin.CribBin, "COUNT");
            Assert.NotNull(t);
            Assert.Equal(3, t.Quantity); // three fewer than the bin held, signed as an issue
            // Saving the count must also remove the scheduled count row.
            Assert.Null(ItemInventory.Get(bin.CribBin));
        }

        [Fact]
        public void A_purchase_writes_the_order_and_the_purchaser_turns_it_into_a_PO_line()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item;
            STATION bin = NewBin(tag, out item);
            VENDOR v = VENDOR.Create();
            v.VendorNumber = "V" + tag;
            v.VendorName = "Supplier " + tag;
            v.Save();
            AltVendor av = AltVendor.Create();
            av.ItemNumber = item.ItemNumber;
            av.VendorNumber = v.VendorNumber;
            av.Cost = 2.5m;
            // An AltVendor row ties the item to the vendor at a cost of 2.5.
            av = av.Save();

            // as PurchaseController.Order: each order saved, then the purchaser over them
            Purchaser purchaser = Purchaser.Create(PurchaseActionType.ReviewPurchase);
            // The purchaser is set to include automatic purchases and to cover every buyer.
            purchaser.IncludeAutoPurchase = true;
            purchaser.AllBuyers = true;
            EachOrderData order = EachOrderData.Create();
            order.ItemNumber = item.ItemNumber;
            order.OrderQuantity = 6;
            order.VendorNumber = v.VendorNumber;
            order.CribBin = bin.CribBin;
            Assert.True(order.IsValid, order.BrokenRulesCollection.ToString());
            order = order.Save();
            // Saving the order alone writes one PendingOrder row for the bin and vendor, before
            // the purchaser runs.
            Assert.Equal(1, PendingOrder.Count("CRIBBIN={0} AND VENDORNUMBER={1}", bin.CribBin, v.VendorNumber));

            // The saved order is checked for an alternate vendor. The purchaser's list is then
            // cleared and given only this order, so the save covers just this order.
            purchaser.CheckAvendorExists(order);
            purchaser.EachOrderList.Clear();
            purchaser.EachOrderList.Add(order);
            Assert.True(purchaser.IsValid, purchaser.BrokenRulesCollection.ToString());
            purchaser = purchaser.Save();

            // A nonzero FirstPoNumber shows a PO was made. Its vendor, and the line's quantity 6
            // and bin, all come from the order.
            Assert.NotEqual(0, purchaser.FirstPoNumber);
            PO po = PO.Get(purchaser.FirstPoNumber);
            Assert.Equal(v.VendorNumber, po.Vendor);
            PODETAIL line = PODETAIL.GetFirst("PONUMBER={0} AND ITEM={1}", "ID", po.PONumber, item.ItemNumber);
            Assert.NotNull(line);
            Assert.Equal(6, line.Quantity);
            Assert.Equal(bin.CribBin, line.CribBin);
        }

        [Fact]
        public void Copying_a_blanket_order_to_a_corrected_new_number_and_supplier_saves_the_order_under_them()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item;
            NewBin(tag, out item);
            VENDOR v = VENDOR.Create();
            v.VendorNumber = "V" + tag;
            v.VendorName = "Supplier " + tag;
            v.Save();
            BlanketPO from = BlanketPO.Create();
            from.VendorNumber = v.VendorNumber;
            from.BlanketNumber = "A" + tag;
            // The returned copy is kept, so the AltVendor row below uses the stored BlanketPONo.
            from = from.Save();
            AltVendor av = AltVendor.Create();
            av.ItemNumber = item.ItemNumber;
            av.VendorNumber = v.VendorNumber;
            av.BlanketPONo = from.BlanketPONo;
            av.Cost = 2.5m;
            av.Save();

            // as a copy screen: the new number is first typed as the From order's, then corrected
            CopyBlanketPo copy = CopyBlanketPo.Create();
            copy.FromSupplier = v.VendorNumber;
            copy.FromBlanketPoNumber = from.BlanketNumber;
            // BlanketPoItems is read only after both From fields are set, and its first item is
            // selected for copying.
            copy.SelectedBlanketPoItems.Add(copy.BlanketPoItems[0]);
            copy.ToSupplier = v.VendorNumber;
            copy.ToBlanketPoNumber = from.BlanketNumber;
            // A To number equal to the From number under the same supplier makes the copy invalid.
            Assert.False(copy.IsValid);
            // The number is corrected first and the supplier changed afterwards. The copy must
            // still be valid once the supplier is the last field changed.
            copy.ToBlanketPoNumber = "B" + tag;
            // and the To supplier changed last
            VENDOR w = VENDOR.Create();
            w.VendorNumber = "W" + tag;
            w.VendorName = "Other " + tag;
            w.Save();
            copy.ToSupplier = w.VendorNumber;
            Assert.True(copy.IsValid, copy.BrokenRulesCollection.ToString());
            copy.Save();

            // The From order must still exist exactly once. The new order must be stored under the
            // other supplier and the new number, with one AltVendor row for the item pointing at
            // it.
            Assert.Equal(1, BlanketPO.Count("VendorNumber = {0} and BlanketNumber = {1}", v.VendorNumber, from.BlanketNumber));
            BlanketPO to = BlanketPO.GetFirst("VendorNumber = {0} and BlanketNumber = {1}", string.Empty, w.VendorNumber, "B" + tag);
            Assert.NotNull(to);
            Assert.Equal(1, AltVendor.Count("ItemNumber = {0} AND BlanketPONo = {1}", item.ItemNumber, to.BlanketPONo));
        }

        /// <summary>An open order line of the quantity for the bin's item, counted on order at the bin.</summary>
        private static PODETAIL NewOrderLine(STATION bin, string tag, int quantity)
        {
            // The bin's OnOrder is set to the line's quantity, so the line counts as on order at
            // this bin.
            bin.OnOrder = quantity;
            bin.Save();
            PO po = PO.Create();
            po.Vendor = "V" + tag;
            po = po.Save();
            PODETAIL line = PODETAIL.Create();
            line.PONumber = po.PONumber;
            line.Item = bin.Item;
            line.Crib = bin.Crib;
            line.CribBin = bin.CribBin;
            line.Quantity = quantity;
            line.Cost = 2.5m;
            // The saved line is returned, because the tests use its Id.
            return line.Save();
        }

        [Fact]
        public void Scrapping_part_of_an_order_line_at_receipt_leaves_the_bins_stock_alone()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item;
            STATION bin = NewBin(tag, out item);
            PODETAIL line = NewOrderLine(bin, tag, 5);

            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            ScrapOneItem scrap = ScrapOneItem.Create(line);
            scrap.ScrapQuantity = 2;
            Assert.True(scrap.IsValid, scrap.BrokenRulesCollection.ToString());
            // The scrap takes 2 of the 5 ordered.
            scrap.Save();

            STATION after = STATION.Get(bin.CribBin);
            // The bin's Quantity and BinQuantity stay at 10, while the line and the bin's OnOrder
            // both fall from 5 to 3.
            Assert.Equal(10, after.Quantity);
            Assert.Equal(10, after.BinQuantity);
            Assert.Equal(3, after.OnOrder);
            Assert.Equal(3, PODETAIL.Get(line.Id).Quantity);
        }

        [Fact]
        public void Receiving_a_tracked_line_named_by_its_transfer_counter_closes_the_track()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item;
            STATION bin = NewBin(tag, out item);
            PODETAIL line = NewOrderLine(bin, tag, 4);
            // The track points at the order line by PODetailID, runs from this bin to itself, and
            // is for the line's full quantity of 4.
            Transfers track = Transfers.Create();
            track.ItemNumber = item.ItemNumber;
            track.PODetailID = line.Id;
            track.CribBinFrom = bin.CribBin;
            track.CribBinTo = bin.CribBin;
            track.Quantity = 4;
            track = track.Save();

            // as a receiving screen that picked the track: the whole line comes in
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            ReceiveSelector receiver = ReceiveSelector.Create();
            ReceiveOneItem receipt = ReceiveOneItem.Create(line.Id);
            // The receipt is added to the selector before its fields are set, and it then names
            // the track by its Counter.
            receiver.Add(receipt);
            receipt.TransferCounter = track.Counter;
            receipt.RecdQuantity = 4;
            Assert.True(receiver.IsValid, receiver.BrokenRulesCollection.ToString());
            receiver.Save();

            // Receiving all 4 deletes the track and raises the bin's BinQuantity from 10 to 14.
            Assert.Null(Transfers.Get(track.Counter));
            Assert.Equal(14, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void Receiving_a_serialized_gauge_gives_each_new_serial_its_gauge_row()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item;
            STATION bin = NewBin(tag, out item);
            // The item is made a serialized gauge only after its bin exists, by setting ItemType
            // to Gauge and Serialized to 1.
            item.ItemType = (short)ItemTypes.Gauge;
            item.Serialized = 1;
            item.Save();
            PODETAIL line = NewOrderLine(bin, tag, 2);

            // as a receiving screen: the whole line comes in
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            ReceiveSelector receiver = ReceiveSelector.Create();
            ReceiveOneItem receipt = ReceiveOneItem.Create(line.Id);
            receiver.Add(receipt);
            receipt.RecdQuantity = 2;
            Assert.True(receiver.IsValid, receiver.BrokenRulesCollection.ToString());
            receiver.Save();

            // Receiving 2 must create two serials for the bin, each with a Gauge row stored under
            // the same SerialID.
            var serials = ItemSerial.GetList("CRIBBIN={0}", "SERIALID", bin.CribBin);
            Assert.Equal(2, serials.Count);
            foreach (ItemSerial serial in serials)
            {
                Assert.NotNull(Gauge.Get(serial.SerialID));
            }
        }
    }
}
