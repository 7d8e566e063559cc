using System;
using System.Linq;
using ValviVik.PrireZa.BOL;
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
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            IssueManager mgr = IssueManager.Create();
            mgr.EmployeeID = e.Id;
            IssueBin line = mgr.BinList.AddNew();
            line.Initialize(STATION.Get(bin.CribBin), 1, IssueBinFlags.Default, Actions.Undetermined);
            line.Quantity = quantity;
            return mgr;
        }

        private static void Issue(EMPLOYEE e, STATION bin, int quantity)
        {
            IssueManager mgr = NewIssue(e, bin, quantity);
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
            Assert.Equal(8, STATION.Get(bin.CribBin).BinQuantity);
            CHECKOUT co = CHECKOUT.GetFirst("CRIBBIN={0}", "", bin.CribBin);
            Assert.NotNull(co);

            ReturnManager rm = ReturnManager.Create();
            rm.EmployeeID = e.Id;
            rm.ReturnList.Add(co, ReturnCodes.ReturnIt);
            rm.Save();

            Assert.Equal(10, STATION.Get(bin.CribBin).BinQuantity);
            Assert.Equal(0, CHECKOUT.Count("CRIBBIN={0}", bin.CribBin));
        }

        [Fact]
        public void An_issue_over_the_employee_item_limit_is_refused_with_the_limit_message()
        {
            if (GlobalSetting.Count("SECTIONNAME={0} AND KEYNAME={1}", "Options", "EnableItemLimits") == 0)
            {
                GlobalSetting on = GlobalSetting.Create();
                on.SectionName = "Options";
                on.KeyName = "EnableItemLimits";
                on.KeyValue = "1";
                on.Save();
                GlobalSettingsCache.Reset();
            }
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION bin = NewBin(tag, (short)ItemTypes.Stock, out e);
            CraftCode craft = CraftCode.Create();
            craft.CraftCodeMember = "C" + tag;
            craft = craft.Save();
            e.AddCraftCode(craft);
            e = e.Save();
            ITEMLIMIT limit = ITEMLIMIT.Create();
            limit.ItemNumber = bin.Item;
            limit.CraftCode = craft.CraftCodeMember;
            limit.ItemLimit = 5;
            limit.ItemLimitInterval = 1;
            limit.Save();

            Issue(e, bin, 4);
            IssueManager over = NewIssue(e, bin, 2);
            Assert.False(over.IsValid);
            Assert.Contains(over.BinList[0].BrokenRulesCollection, r => r.RuleName.Contains("CheckItemLimits") && !string.IsNullOrEmpty(r.Description));
            Assert.Equal(6, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void A_kit_bin_search_finds_the_component_bin_in_the_kit_bins_crib()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            EMPLOYEE e;
            STATION component = NewBin(tag, (short)ItemTypes.Stock, out e);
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
            kitBin.Save();

            KitBinFinder.KitBinFinderResult found = KitBinFinder.FindBins(kitItem.ItemNumber, kitBin.CribBin, null, 2);
            Assert.Equal(2, found.BinList[component.CribBin]);
            Assert.Empty(found.MissingComponents);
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
            rm.CurrentCrib = bin.Crib;
            Assert.Equal(new[] { bin.CribBin }, rm.GetFilteredCheckoutList().Select(c => c.CribBin).ToArray());
        }
    }
}
