/*
 * Tests transfers, bin adjustments and pending rework against the database. NewBin saves a crib in
 * site DEFAULT and a bin with both BinQuantity and Quantity set. TransferThree builds an item, a
 * bin of 10 in one crib and an empty bin in another. It then saves one TransferRequest of 3
 * through a TransferManager with the flags it is given. The two transfer tests differ only in
 * those flags, and so in where the 3 end up. The other tests change a bin through
 * BinQuantityChanger and PendingToBin and read the stored bin back.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Managers.Rework;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's transfer manager and bin quantity changer on the prireza database.</summary>
    public class TransferTests
    {
        private static STATION NewBin(short crib, string item, string tag, int quantity)
        {
            // Saves a crib row for the number first, so the bin below belongs to a crib that
            // exists.
            Crib c = Crib.Create();
            c.CribMember = crib;
            c.SiteID = "DEFAULT";
            c.Save();
            STATION s = STATION.Create();
            s.CribBin = crib + "-" + tag;
            s.Crib = crib;
            s.Item = item;
            s.BinQuantity = quantity;
            s.Quantity = quantity;
            // The saved bin is returned so callers use its stored CribBin.
            return s.Save();
        }

        /// <summary>Saves a new transfer of 3 from a bin of 10 to an empty bin of the item in another crib.</summary>
        private static void TransferThree(TransferFlags flags, out STATION a, out STATION b)
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            short from = FreeKeys.Crib();
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "T" + tag;
            item.ItemType = (short)ItemTypes.Stock;
            item.Save();
            a = NewBin(from, item.ItemNumber, tag, 10);
            // A second free crib number holds the target bin. Both bins share the tag, so their
            // names differ only in the crib prefix.
            b = NewBin(FreeKeys.Crib(), item.ItemNumber, tag, 0);

            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            TransferRequest tr = TransferRequest.Create();
            tr.ItemNumber = item.ItemNumber;
            tr.CribBinFrom = a.CribBin;
            tr.CribBinTo = b.CribBin;
            tr.TsfQuantity = 3;
            // Flags are OR-ed in, so passing 0 keeps the request's own flags.
            tr.Flags |= flags;
            Assert.True(tr.IsValid, tr.BrokenRulesCollection.ToString());
            TransferManager m = TransferManager.Create();
            m.TransferList.Add(tr);
            // The request is saved by adding it to the manager's list and saving the manager.
            m.Save();
        }

        [Fact]
        public void A_transfer_between_two_cribs_moves_the_quantity()
        {
            STATION a, b;
            TransferThree(0, out a, out b);

            // 10 less the 3 moved leaves 7, and the empty bin gains 3.
            Assert.Equal(7, STATION.Get(a.CribBin).BinQuantity);
            Assert.Equal(3, STATION.Get(b.CribBin).BinQuantity);
        }

        [Fact]
        public void Initiating_a_new_transfer_takes_the_quantity_out_of_the_source()
        {
            STATION a, b;
            TransferThree(TransferFlags.InitiateOnly, out a, out b);

            // InitiateOnly still takes the 3 from the source, leaving 7, but the target stays at
            // 0.
            Assert.Equal(7, STATION.Get(a.CribBin).BinQuantity);
            Assert.Equal(0, STATION.Get(b.CribBin).BinQuantity);
        }

        [Fact]
        public void An_adjustment_sets_the_bin_quantity_as_asked()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "A" + tag;
            item.ItemType = (short)ItemTypes.Stock;
            item.Save();
            STATION s = NewBin(FreeKeys.Crib(), item.ItemNumber, tag, 10);

            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            // The bin of 10 must end at 4, so the second argument is the new quantity, not an
            // amount to take away.
            BinQuantityChanger changer = BinQuantityChanger.Create(STATION.Get(s.CribBin), 4);
            changer.CountDateTime = DateTime.Now;
            Assert.True(changer.IsValid, changer.BrokenRulesCollection.ToString());
            changer.Save();

            Assert.Equal(4, STATION.Get(s.CribBin).BinQuantity);
        }

        [Fact]
        public void Moving_pending_rework_raises_the_bin_once_and_a_crib_bin_that_has_no_bin_is_left_alone()
        {
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            STATION bin = NewBin(FreeKeys.Crib(), "R" + tag, tag, 10);
            // 5 units sit pending rework on a bin of 10.
            bin.PendingRework = 5;
            bin.Save();
            PendingToBin back = PendingToBin.Create();
            back.CribBin = bin.CribBin;
            back.Quantity = 3;
            // Moving 3 back gives 10 + 3 = 13 in the bin and leaves 5 - 3 = 2 pending.
            TransactionContext.ExecuteInTransaction("Base", ctx => back.Update(ctx));
            Assert.Equal(13, STATION.Get(bin.CribBin).BinQuantity);
            Assert.Equal(2, STATION.Get(bin.CribBin).PendingRework);

            PendingToBin move = PendingToBin.Create();
            // No bin was ever saved under this crib bin, and no quantity is set.
            move.CribBin = FreeKeys.Crib() + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TransactionContext.ExecuteInTransaction("Base", ctx => move.Update(ctx));

            // No transaction may be recorded for that crib bin.
            Assert.Equal(0, TRANS.Count("CRIBBIN={0}", move.CribBin));
        }
    }
}
