/*
 * Drives the issue, return, vending, batch-import and kit-search managers against the database and
 * checks the rows they leave behind: bin quantities on STATION, TRANS and CHECKOUT rows, BatchLog
 * fields, and KitBinFinder results. NewBin builds each test's fixture: a fresh crib from FreeKeys,
 * an item of the requested type, a bin holding 10 and a saved employee, all tagged with eight GUID
 * characters to keep each test's rows apart. NewIssue and Issue build, and in Issue's case save,
 * an IssueManager with one bin line; Vend posts one ATR transaction; AddCraftLimit and NewKitBin
 * add limit and kit rows on top of the fixture. Tests that need global options wrap their steps in
 * SwitchedOptions.Run.
 */
using System;
using System.Linq;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Managers.IssueManager;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's issue manager on the prireza database.</summary>
    public class IssueTests
    {
        /// <summary>
        /// BinQuantity and Quantity both start at 10, so every expected quantity below counts down
        /// from 10; for example, issuing 3 leaves 7. The employee comes back through the out
        /// parameter as the saved object, with its Id.
        /// </summary>
        private static STATION NewBin(string tag, short itemType, out EMPLOYEE e)
        {
            short cribNo = FreeKeys.Crib();
            Crib crib = Crib.Create();
            crib.CribMember = cribNo;
            crib.Save();
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "I" + tag;
            item.ItemType = itemType;
            item.Save();
            STATION bin = STATION.Create();
            bin.CribBin = cribNo + "-" + tag;
            bin.Crib = cribNo;
            bin.Item = item.ItemNumber;
            bin.BinQuantity = 10;
            bin.Quantity = 10;
            bin.Save();
            e = EMPLOYEE.Create();
            e.LastName = "I" + tag;
            e.FirstName = "Ann";
            e = e.Save();
            return bin;
        }

        private static IssueManager NewIssue(EMPLOYEE e, STATION bin, int quantity)
        {
            // The role is set on every call, before the manager is created, so a test does not
            // depend on what another test set.
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            IssueManager mgr = IssueManager.Create();
            mgr.EmployeeID = e.Id;
            IssueBin line = mgr.BinList.AddNew();
            // The line takes a STATION read fresh from the database rather than the caller's
            // object, which still says 10 after earlier saves have lowered the stored quantity.
            // The item-limit test issues 4 and then asks again for 2 from the same bin.
            line.Initialize(STATION.Get(bin.CribBin), 1, IssueBinFlags.Default, Actions.Undetermined);
            // The manager is returned unsaved, so a test can inspect IsValid and the broken rules
            // of a refused issue.
            line.Quantity = quantity;
            return mgr;
        }

        private static void Issue(EMPLOYEE e, STATION bin, int quantity)
        {
            IssueManager mgr = NewIssue(e, bin, quantity);
            // On failure the text of the broken rules becomes the assertion message.
            Assert.True(mgr.IsValid, mgr.BrokenRulesCollection.ToString());
            mgr.Save();
        }

        [Fact]
        public void Issuing_from_a_bin_lowers_its_quantity_and_writes_a_transaction()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Stock, out e);
            Issue(e, bin, 3);

            // 10 in the bin less 3 issued leaves 7, and the TRANS row records the 3.
            Assert.Equal(7, STATION.Get(bin.CribBin).BinQuantity);
            TRANS t = TRANS.GetFirst("CRIBBIN={0} AND ITEM={1}", "TRANSNUMBER", bin.CribBin, bin.Item);
            Assert.NotNull(t);
            Assert.Equal(3, t.Quantity);
        }

        [Fact]
        public void Returning_a_checked_out_tool_raises_the_bin_again()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Tool, out e);
            Issue(e, bin, 2);
            // Issuing 2 of a tool takes the bin from 10 to 8 and opens a CHECKOUT row for the bin.
            Assert.Equal(8, STATION.Get(bin.CribBin).BinQuantity);
            CHECKOUT co = CHECKOUT.GetFirst("CRIBBIN={0}", "", bin.CribBin);
            Assert.NotNull(co);

            ReturnManager rm = ReturnManager.Create();
            rm.EmployeeID = e.Id;
            rm.ReturnList.Add(co, ReturnCodes.ReturnIt);
            // Returning the checkout with ReturnIt puts both units back, so 8 becomes 10, and
            // removes the CHECKOUT row.
            rm.Save();

            Assert.Equal(10, STATION.Get(bin.CribBin).BinQuantity);
            Assert.Equal(0, CHECKOUT.Count("CRIBBIN={0}", bin.CribBin));
        }

        /// <summary>Gives the employee a new craft with a daily limit on the item.</summary>
        private static EMPLOYEE AddCraftLimit(EMPLOYEE e, string item, string craftCode, int limit)
        {
            CraftCode craft = CraftCode.Create();
            craft.CraftCodeMember = craftCode;
            // The craft is saved before the employee takes it, and the employee is saved again so
            // the link is stored; the caller has to use the returned employee in place of its own.
            craft = craft.Save();
            e.AddCraftCode(craft);
            e = e.Save();
            ITEMLIMIT row = ITEMLIMIT.Create();
            row.ItemNumber = item;
            row.CraftCode = craftCode;
            row.ItemLimit = limit;
            row.ItemLimitInterval = 1;
            row.Save();
            return e;
        }

        [Fact]
        public void An_issue_over_the_employee_item_limit_is_refused_with_the_limit_message()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Stock, out e);
            e = AddCraftLimit(e, bin.Item, "C" + tag, 5);

            SwitchedOptions.Run(() =>
            {
                // With EnableItemLimits on, an issue of 4 against the limit of 5 passes; a further
                // 2 would make 6, over 5, so that line breaks CheckItemLimits and its rule has a
                // message.
                Issue(e, bin, 4);
                IssueManager over = NewIssue(e, bin, 2);
                Assert.False(over.IsValid);
                Assert.Contains(over.BinList[0].BrokenRulesCollection, r => r.RuleName.Contains("CheckItemLimits") && !string.IsNullOrEmpty(r.Description));
            }, "EnableItemLimits");
            // Only the first issue was saved, so the bin holds 10 - 4 = 6 after the options are
            // restored.
            Assert.Equal(6, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void With_limits_as_restrictions_an_issue_over_one_craft_limit_is_refused_though_another_allows_it()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Stock, out e);
            // the limits are read unsorted: the one that allows the issue is saved first
            e = AddCraftLimit(e, bin.Item, "A" + tag, 100);
            // This limit of 5 is the one an issue of 6 breaks; the craft above, with its limit of
            // 100, would allow it.
            e = AddCraftLimit(e, bin.Item, "B" + tag, 5);

            SwitchedOptions.Run(() =>
            {
                // With ItemLimitsAreRestrictions also on, the issue is refused: 6 exceeds 5 even
                // though it is within 100. The manager is never saved.
                IssueManager over = NewIssue(e, bin, 6);
                Assert.False(over.IsValid);
                Assert.Contains(over.BinList[0].BrokenRulesCollection, r => r.RuleName.Contains("CheckItemLimits"));
            }, "EnableItemLimits", "ItemLimitsAreRestrictions");
        }

        /// <summary>Posts one vending transaction at the bin for the employee, as IssueController.Submit does.</summary>
        private static void Vend(EMPLOYEE e, STATION bin, ATRTransType type, int quantity, bool stale)
        {
            ATRTransactionSet set = ATRTransactionSet.Create();
            set.CheckForDuplicates = false;
            // The device id is derived from the bin, so each test posts from a device of its own.
            set.DeviceID = "V" + bin.CribBin;
            ATRTransaction t = set.TransactionList.AddNew();
            t.Crib = bin.Crib;
            t.TransDate = DateTime.Now;
            t.TransType = type;
            t.EmployeeID = e.Id;
            // The employee is both the one making the transaction and the one it is issued to.
            t.IssuedTo = e.Id;
            t.CribBin = bin.CribBin;
            t.Quantity = quantity;
            t.IsStale = stale;
            set.Save();
        }

        [Fact]
        public void A_vending_return_with_no_checkout_costs_the_issue_price_of_every_unit()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Tool, out e);
            // The issue price of 2.5 is set on the bin itself.
            bin.OverrideIssuePrice = 2.5m;
            bin.Save();

            Vend(e, bin, ATRTransType.Return, 3, false);
            TRANS t = TRANS.GetFirst("CRIBBIN={0} AND TYPEDESCRIPTION={1}", "TRANSNUMBER", bin.CribBin, "RETN");
            // A return of 3 units with no checkout behind it costs 3 × 2.5 = 7.5, recorded as
            // negative on the RETN row.
            Assert.Equal(-7.5m, t.Cost);
        }

        [Fact]
        public void A_stale_vending_issue_of_a_stock_item_takes_its_default_quantity_off_the_bin_once()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Stock, out e);
            INVENTRY item = INVENTRY.Get(bin.Item);
            // The item's default quantity of 2 matches the quantity sent.
            item.DefaultQty = 2;
            item.Save();

            Vend(e, bin, ATRTransType.Issue, 2, true);
            STATION after = STATION.Get(bin.CribBin);
            // 10 - 2 = 8 in both fields shows the stale issue took 2 off the bin once, and from
            // both BinQuantity and Quantity.
            Assert.Equal(8, after.BinQuantity);
            Assert.Equal(8, after.Quantity);
        }

        [Fact]
        public void A_batch_line_in_the_PKT_format_keeps_its_crib_and_home_crib()
        {
            string device = "D" + Guid.NewGuid().ToString("N").Substring(0, 10);
            int batchId = 0;
            // In the tab-separated line, C/$C12 and H/$C3 carry crib 12 and home crib 3, which the
            // stored row must keep; batchId starts at 0 and is passed by ref.
            BatchLog line = BatchManager.ImportBatchTrans("test", ref batchId, device, "1\tauto\t1001\tISSUE\tC/$C12\tH/$C3\tQ/Q2", 1);

            // Re-reading by BatchLogNo checks the stored row rather than the object that was
            // returned.
            BatchLog stored = BatchLog.Get(line.BatchLogNo);
            Assert.Equal((short?)12, stored.BatchCrib);
            Assert.Equal((short?)3, stored.BatchHomeCrib);
        }

        /// <summary>A kit item of one unit of the component's item, and its bin in the component's crib.</summary>
        private static STATION NewKitBin(string tag, STATION component)
        {
            INVENTRY kitItem = INVENTRY.Create();
            kitItem.ItemNumber = "K" + tag;
            kitItem.ItemType = (short)ItemTypes.Kit;
            kitItem.Save();
            KIT line = KIT.Create();
            line.KitNumber = kitItem.ItemNumber;
            line.ItemNumber = component.Item;
            line.Quantity = 1;
            line.Save();
            STATION kitBin = STATION.Create();
            kitBin.CribBin = component.Crib + "-K" + tag;
            kitBin.Crib = component.Crib;
            kitBin.Item = kitItem.ItemNumber;
            // The kit bin is given no quantity; the searches below count what the component bin
            // holds.
            return kitBin.Save();
        }

        [Fact]
        public void A_kit_bin_search_finds_the_component_bin_in_the_kit_bins_crib()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION component = NewBin(tag, (short)ItemTypes.Stock, out e);
            STATION kitBin = NewKitBin(tag, component);

            KitBinFinder.KitBinFinderResult found = KitBinFinder.FindBins(kitBin.Item, kitBin.CribBin, null, 2);
            // A need of 2 kits at one unit each takes 2 from the component bin, which holds 10,
            // and leaves no component missing.
            Assert.Equal(2, found.BinList[component.CribBin]);
            Assert.Empty(found.MissingComponents);
        }

        [Fact]
        public void A_kit_bin_search_takes_all_of_a_component_bin_too_small_for_the_need()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION component = NewBin(tag, (short)ItemTypes.Stock, out e);
            STATION kitBin = NewKitBin(tag, component);

            KitBinFinder.KitBinFinderResult found = KitBinFinder.FindBins(kitBin.Item, kitBin.CribBin, null, 15);
            // A need of 15 is more than the 10 the bin holds, so the search takes all 10 from it.
            Assert.Equal(10, found.BinList[component.CribBin]);
        }

        [Fact]
        public void A_returns_checkout_list_holds_the_tool_checked_out_in_the_crib()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Tool, out e);
            Issue(e, bin, 2);

            ReturnManager rm = ReturnManager.Create();
            rm.EmployeeID = e.Id;
            // With CurrentCrib set to the bin's crib, the filtered list holds exactly the one tool
            // issued there.
            rm.CurrentCrib = bin.Crib;
            Assert.Equal(new[] { bin.CribBin }, rm.GetFilteredCheckoutList().Select(c => c.CribBin).ToArray());
        }
    }
}
