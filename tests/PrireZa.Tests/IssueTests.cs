using System;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers.IssueManager;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's issue manager on the prireza database.</summary>
    public class IssueTests
    {
        [Fact]
        public void Issuing_from_a_bin_lowers_its_quantity_and_writes_a_transaction()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            short cribNo = (short)new Random().Next(30000, 32000);
            Crib crib = Crib.Create();
            crib.CribMember = cribNo;
            crib.Save();
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "I" + tag;
            item.ItemType = 0;
            item.Save();
            STATION bin = STATION.Create();
            bin.CribBin = cribNo + "-" + tag;
            bin.Crib = cribNo;
            bin.Item = item.ItemNumber;
            bin.BinQuantity = 10;
            bin.Quantity = 10;
            bin.Save();
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "I" + tag;
            e.FirstName = "Ann";
            e = e.Save();

            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            IssueManager mgr = IssueManager.Create();
            mgr.EmployeeID = e.Id;
            IssueBin line = mgr.BinList.AddNew();
            line.Initialize(STATION.Get(bin.CribBin), 1, IssueBinFlags.Default, Actions.Undetermined);
            line.Quantity = 3;
            Assert.True(mgr.IsValid, mgr.BrokenRulesCollection.ToString());
            mgr.Save();

            Assert.Equal(7, STATION.Get(bin.CribBin).BinQuantity);
            TRANS t = TRANS.GetFirst("CRIBBIN={0} AND ITEM={1}", "TRANSNUMBER", bin.CribBin, item.ItemNumber);
            Assert.NotNull(t);
            Assert.Equal(3, t.Quantity);
        }
    }
}
