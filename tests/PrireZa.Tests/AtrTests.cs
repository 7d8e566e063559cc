using System;
using System.Threading;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>
    /// The CMAX manager's capture of transactions in cribs that a CMAX controller serves: the
    /// controller named in the crib is 127.0.0.1, where none listens, so each command is stored
    /// in CMAXREQUESTS for a retry.
    /// </summary>
    public class AtrTests
    {
        [Fact]
        public void Issues_consolidated_and_raised_again_in_one_transaction_send_each_record_once()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            short cribNo = FreeKeys.Crib();
            Crib crib = Crib.Create();
            crib.CribMember = cribNo;
            crib.Name = "Cmax@127.0.0.1";
            crib.Save();
            STATION bin = STATION.Create();
            bin.CribBin = cribNo + "-" + tag;
            bin.Crib = cribNo;
            bin.Item = "X" + tag;
            bin.BinQuantity = 20;
            bin.Save();
            CMaxManager.OnDatabaseReset("Base");

            // two issues of one batch to one employee, then each record written again with a
            // new quantity, all in one transaction
            TransactionContext.ExecuteInTransaction("Base", ctx =>
            {
                TRANS first = TRANS.Create(bin, "ISSUE", DateTime.Now);
                first.IssuedTo = "E" + tag;
                first.BatchId = 7;
                first.Quantity = 1;
                first.Update(ctx);
                TRANS second = TRANS.Create(bin, "ISSUE", DateTime.Now);
                second.IssuedTo = "E" + tag;
                second.BatchId = 7;
                second.Quantity = 2;
                second.Update(ctx);
                second.Quantity = 3;
                second.Update(ctx);
                first.Quantity = 4;
                first.Update(ctx);
            });

            CMAXREQUESTS request = null;
            for (int i = 0; i < 30 && request == null; i++)
            {
                Thread.Sleep(500);
                request = CMAXREQUESTS.GetFirst("CRIBBIN={0}", "ID", bin.CribBin);
            }
            Assert.NotNull(request);
            Assert.Equal(1, CMAXREQUESTS.Count("CRIBBIN={0}", bin.CribBin));
            Assert.Equal(7, request.Quantity);
        }
    }
}
