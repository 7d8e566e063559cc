/*
 * Runs the inventory controllers in-process against the database, each behind a session built by
 * RestSession.Behind for a new user and crib. Helpers write the rows a test needs: a crib on site
 * DEFAULT, a stock item, a bin holding a given quantity, and suppliers with an alternate-vendor
 * cost. Row keys are built from a tag. Each test calls one action, unwraps its Ok content with
 * Content, and reads the stored rows back to check quantities, transactions, PO lines or batch-log
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Results;
using CMRestAPI.Controllers;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Results;
using CMRestBase.Models;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using Xunit;
using Crib = ValviVik.PrireZa.Data.Crib;
using Station = CMRestAPI.Controllers.Station;

namespace CMRestAPI.Tests
{
    /// <summary>
    /// The inventory routes (issue, adjust, count, purchase, PO details / pending
    /// orders / suppliers, transfers), each action run in-process just behind the licence check
    /// with the context a passed check sets, on the prireza database.
    /// </summary>
    public class InventoryControllerTests
    {
        private static string Tag()
        {
            // The tag is the first 8 of the GUID's 32 hex digits, e.g. "3f2a9c1b", so items,
            // vendors and bins made from it differ between tests.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static short NewCrib()
        {
            // The crib number comes from FreeKeys.Crib rather than the tag, because CribMember is
            // a short.
            short cribNo = PrireZa.Tests.FreeKeys.Crib();
            Crib crib = Crib.Create();
            crib.CribMember = cribNo;
            crib.SiteID = "DEFAULT";
            crib.Save();
            return cribNo;
        }

        private static INVENTRY NewItem(string tag)
        {
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "R" + tag;
            item.ItemType = (short)ItemTypes.Stock;
            return item.Save();
        }

        private static STATION NewBin(short crib, string item, string tag, int quantity)
        {
            STATION s = STATION.Create();
            // The key is "<crib>-<tag>", e.g. crib 12 and tag "3f2a9c1b" give "12-3f2a9c1b"; the
            // transfer tests use one tag in two cribs and still get two keys.
            s.CribBin = crib + "-" + tag;
            s.Crib = crib;
            s.Item = item;
            // BinQuantity and Quantity start equal; the tests read BinQuantity afterwards to see
            // what an action changed.
            s.BinQuantity = quantity;
            s.Quantity = quantity;
            return s.Save();
        }

        private static EMPLOYEE NewEmployee(string tag)
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "R" + tag;
            e.FirstName = "Ann";
            return e.Save();
        }

        /// <summary>
        /// A user that may sign in to the API: an employee granted the functions the sign-in
        /// requires (ApiSessionManager.RequiredPermissions, seeded in FUNCTIONNAMES).
        /// </summary>
        private static EMPLOYEE NewUser(string tag)
        {
            EMPLOYEE e = NewEmployee(tag);
            // RequiredPermissions is a comma-separated list of "group:function" pairs; each is
            // split on ':' and the matching FUNCTIONNAMES row is granted with primary scope.
            foreach (string name in ApiSessionManager.RequiredPermissions.Split(','))
            {
                string[] parts = name.Split(':');
                e.AddExtPermission(FunctionNames.GetFirst("FUNCTIONGRPNAME={0} AND FUNCTIONNAME={1}", "FUNCTIONID", parts[0], parts[1]).FunctionId,
                    ExtSecurityType.Grant, SecurityScope.Primary);
            }
            return e.Save();
        }

        private static T Behind<T>(T controller, EMPLOYEE user, short crib) where T : ApiController
        {
            // The crib passed here becomes the session's crib, as a passed licence check would set
            // it.
            return RestSession.Behind(controller, user, crib);
        }

        private static TContent Content<TContent>(IHttpActionResult result)
        {
            // The as-cast yields null for any other result type or content type, and the assert
            // message then prints that result.
            OkNegotiatedContentResult<TContent> ok = result as OkNegotiatedContentResult<TContent>;
            Assert.True(ok != null, "not Ok: " + result);
            return ok.Content;
        }

        [Fact]
        public void Issue_submit_lowers_the_bin_and_writes_the_transaction()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            EMPLOYEE e = NewUser(tag);
            IssueController c = Behind(new IssueController(), e, crib);

            var request = new Models.IssueManager { employeeid = e.Id, bins = { new Models.IssueBin { cribbin = bin.CribBin, quantity = 3 } } };
            // IssueTrans is asynchronous; .Result blocks until its action result is ready.
            Assert.Equal("Success", Content<string>(c.IssueTrans(request).Result));

            // 10 in the bin minus 3 issued leaves 7.
            Assert.Equal(7, STATION.Get(bin.CribBin).BinQuantity);
            // The bin is new, so the first transaction on it (ordered by TRANSNUMBER) is the one
            // this issue wrote.
            TRANS t = TRANS.GetFirst("CRIBBIN={0} AND ITEM={1}", "TRANSNUMBER", bin.CribBin, bin.Item);
            Assert.NotNull(t);
            Assert.Equal(3, t.Quantity);
            Assert.Equal(e.Id, t.IssuedTo);
        }

        [Fact]
        public void Issue_validate_refuses_more_than_the_bin_holds()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 2);
            EMPLOYEE e = NewUser(tag);
            IssueController c = Behind(new IssueController(), e, crib);

            var request = new Models.IssueManager { employeeid = e.Id, bins = { new Models.IssueBin { cribbin = bin.CribBin, quantity = 2 } } };
            // Asking for exactly the 2 the bin holds is still valid; 5 then exceeds it.
            Assert.True(Content<List<ValidationResult>>(c.Validate(request)).Single().isvalid);
            request.bins[0].quantity = 5;
            ValidationResult result = Content<List<ValidationResult>>(c.Validate(request)).Single();

            Assert.False(result.isvalid, result.ToString());
            // Single requires exactly one message of severity "Error", and its rule name must end
            // with the bin-quantity rule.
            Assert.EndsWith("rule://BinQuantityCheck/Quantity", result.messages.Single(r => r.severity == "Error").rulename);
            // Validating writes nothing: the bin keeps its 2.
            Assert.Equal(2, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void Adjust_submit_sets_the_bin_quantity()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            AdjustController c = Behind(new AdjustController(), NewUser(tag), crib);

            // NewQuantity is an absolute figure: 10 becomes 4, not 10 - 4 = 6.
            var adjustments = new List<BinAdjustment> { new BinAdjustment { CribBin = bin.CribBin, NewQuantity = 4 } };
            Assert.Equal("Success", Content<string>(c.SubmitTransactions(adjustments)));

            Assert.Equal(4, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void Count_submit_sets_the_bin_from_the_cycle_count_and_closes_it()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            // An ItemInventory row due today is what puts the bin on the to-be-counted list.
            ItemInventory due = ItemInventory.Create();
            due.CribBin = bin.CribBin;
            due.Crib = crib;
            due.DateDue = DateTime.Today;
            due.Save();
            CountController c = Behind(new CountController(), NewUser(tag), crib);

            IList<Station> toCount = Content<IList<Station>>(c.BinsToBeCounted(null, null, crib));
            Assert.Equal(bin.CribBin, toCount.Single().cribbin);

            var counts = new List<BinCount> { new BinCount { CribBin = bin.CribBin, Quantity = 8 } };
            Assert.Equal("Success", Content<string>(c.Submit(counts)));

            Assert.Equal(8, STATION.Get(bin.CribBin).BinQuantity);
            Assert.NotNull(STATION.Get(bin.CribBin).DateLastCount);
            // The submitted count removes the bin's ItemInventory row, so the bin is no longer
            // due.
            Assert.Equal(0, ItemInventory.Count("CRIBBIN={0}", bin.CribBin));
        }

        private static VENDOR NewSupplier(string tag, string item)
        {
            // Writes a vendor and an AltVendor row linking it to the item at a cost of 2.5, which
            // makes it a supplier of that item.
            VENDOR v = VENDOR.Create();
            v.VendorNumber = "V" + tag;
            v.VendorName = "Supplier " + tag;
            v = v.Save();
            AltVendor av = AltVendor.Create();
            av.ItemNumber = item;
            av.VendorNumber = v.VendorNumber;
            av.Cost = 2.5m;
            av.Save();
            return v;
        }

        [Fact]
        public void Purchase_submit_writes_the_PO_line_that_the_PO_details_route_lists()
        {
            string tag = Tag();
            short crib = NewCrib();
            string item = NewItem(tag).ItemNumber;
            STATION bin = NewBin(crib, item, tag, 1);
            VENDOR v = NewSupplier(tag, item);
            EMPLOYEE e = NewUser(tag);

            var orders = new List<OrderData> { new OrderData { id = -1, itemnumber = item, supplierid = v.VendorNumber, cribbin = bin.CribBin, orderquantity = 6 } };
            // Order answers with the PO numbers it created; one order line gives a single number.
            int poNumber = Content<List<int>>(Behind(new PurchaseController(), e, crib).Order(orders)).Single();

            PO po = PO.Get(poNumber);
            Assert.Equal(v.VendorNumber, po.Vendor);
            PODETAIL line = PODETAIL.GetFirst("PONUMBER={0}", "ID", poNumber);
            Assert.Equal(6, line.Quantity);
            Assert.Equal(bin.CribBin, line.CribBin);

            var criteria = new Criteria { pagesize = 100 };
            // The PO details route is narrowed to this crib and the PO's VendorPO, so exactly the
            // one line written is listed.
            var listed = Content<List<PODetailCard>>(Behind(new PODetailsController(), e, crib).GetPODetails(criteria, null, crib, po.VendorPO, null));
            Assert.Equal(line.Id, listed.Single().id);
            Assert.Equal(v.VendorNumber, listed.Single().vendornumber);
            // a request with no query string leaves the criteria null
            Assert.Equal(line.Id, Content<List<PODetailCard>>(Behind(new PODetailsController(), e, crib).GetPODetails(null, null, crib, po.VendorPO, null)).Single().id);
        }

        [Fact]
        public void Pending_orders_awaiting_authorization_and_the_item_suppliers_are_listed()
        {
            string tag = Tag();
            short crib = NewCrib();
            INVENTRY item = NewItem(tag);
            // A random buyer group from 100000 to 899999 goes on the item, and the employee is put
            // in the same group below, stored as a string.
            item.BuyerGroupID = new Random().Next(100000, 900000);
            item = item.Save();
            STATION bin = NewBin(crib, item.ItemNumber, tag, 1);
            VENDOR v = NewSupplier(tag, item.ItemNumber);
            EMPLOYEE e = NewUser(tag);
            EmployeeBuyerGroup buyer = EmployeeBuyerGroup.Create();
            buyer.EmployeeID = e.Id;
            buyer.BuyerGroupID = item.BuyerGroupID.ToString();
            buyer.Save();
            foreach (PoType.Types type in new[] { PoType.Types.Request, PoType.Types.Purchase })
            {
                ValviVik.PrireZa.Data.PendingOrder need = ValviVik.PrireZa.Data.PendingOrder.Create();
                need.ItemNumber = item.ItemNumber;
                need.Crib = crib;
                need.CribBin = bin.CribBin;
                // Each quantity is 4 plus the type's number, so the returned quantity shows which
                // of the two rows was listed: only the Request one.
                need.Quantity = 4 + (int)type;
                need.VendorNumber = v.VendorNumber;
                need.Type = (int)type;
                need.Save();
            }

            var pending = Content<List<Models.PendingOrder>>(Behind(new PendingOrdersController(), e, crib).GetAuthorizationPendingOrders(new Criteria { pagesize = 100 }, crib));
            Assert.Equal(4 + (int)PoType.Types.Request, pending.Single().quantity);
            pending = Content<List<Models.PendingOrder>>(Behind(new PendingOrdersController(), e, crib).GetAuthorizationPendingOrders(null, crib));
            Assert.Equal(4 + (int)PoType.Types.Request, pending.Single().quantity);

            var suppliers = Content<IEnumerable<Supplier>>(Behind(new SuppliersController(), e, crib).GetItemSuppliers(item.ItemNumber, new Criteria { pagesize = 100 }));
            Assert.Equal(v.VendorName, suppliers.Single().vendorname);
        }

        [Fact]
        public void Suppliers_are_listed_by_the_criteria_filter()
        {
            string tag = Tag();
            short crib = NewCrib();
            string item = NewItem(tag).ItemNumber;
            VENDOR v = NewSupplier(tag, item);
            // A second supplier of the same item, with tag "2" + tag, must be left out by the
            // VENDORNUMBER filter.
            NewSupplier("2" + tag, item);

            var criteria = new Criteria();
            criteria.filter["VENDORNUMBER"] = v.VendorNumber;
            var suppliers = Content<List<Supplier>>(Behind(new SuppliersController(), NewUser(tag), crib).GetSuppliers(criteria));
            Assert.Equal(v.VendorName, suppliers.Single().vendorname);
        }

        [Fact]
        public void Remote_issue_to_an_unknown_employee_is_refused_naming_him()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            IssueController c = Behind(new IssueController(), NewUser(tag), crib);

            // The employee id "X" + tag was never saved, and the remote crib code is a new GUID;
            // the refusal must name the id and leave the bin at 10.
            var request = new Models.IssueManager { employeeid = "X" + tag, remotecribcode = Guid.NewGuid().ToString(), bins = { new Models.IssueBin { cribbin = bin.CribBin, quantity = 1 } } };
            var refused = Assert.IsType<BadRequestErrorMessageResult>(c.IssueTrans(request).Result);
            Assert.Contains("X" + tag, refused.Message);
            Assert.Equal(10, STATION.Get(bin.CribBin).BinQuantity);
        }

        [Fact]
        public void Transfers_submit_moves_the_quantity_between_cribs()
        {
            string tag = Tag();
            short from = NewCrib();
            short to = NewCrib();
            string item = NewItem(tag).ItemNumber;
            STATION a = NewBin(from, item, tag, 10);
            STATION b = NewBin(to, item, tag, 0);
            TransfersController c = Behind(new TransfersController(), NewUser(tag), from);

            var transfers = new List<TransferItem> { new TransferItem { id = -1, itemnumber = item, cribbinfrom = a.CribBin, cribbinto = b.CribBin, tsfquantity = 3 } };
            // bookTransfer returns how many transfers completed: 1 here, moving 3 so the bins go
            // from 10 and 0 to 7 and 3.
            Assert.Equal(1, Content<int>(c.bookTransfer(transfers)));

            Assert.Equal(7, STATION.Get(a.CribBin).BinQuantity);
            Assert.Equal(3, STATION.Get(b.CribBin).BinQuantity);
        }

        [Fact]
        public void Transfers_submit_of_more_than_the_source_bin_holds_completes_none_and_moves_nothing()
        {
            string tag = Tag();
            short from = NewCrib();
            short to = NewCrib();
            string item = NewItem(tag).ItemNumber;
            STATION a = NewBin(from, item, tag, 2);
            STATION b = NewBin(to, item, tag, 0);
            TransfersController c = Behind(new TransfersController(), NewUser(tag), from);

            var transfers = new List<TransferItem> { new TransferItem { id = -1, itemnumber = item, cribbinfrom = a.CribBin, cribbinto = b.CribBin, tsfquantity = 5 } };
            // Asking for 5 from a bin of 2 completes 0 transfers, and both bins keep their
            // quantities.
            Assert.Equal(0, Content<int>(c.bookTransfer(transfers)));

            Assert.Equal(2, STATION.Get(a.CribBin).BinQuantity);
            Assert.Equal(0, STATION.Get(b.CribBin).BinQuantity);
        }

        /// <summary>The batch log row written for a crib bin.</summary>
        private static BatchLog LoggedRow(string cribBin)
        {
            // Batch rows carry "/B" + crib bin as their qualifier; the first by BATCHLOGNO is
            // taken.
            return BatchLog.GetFirst("BATCHITEMQUALIFIER={0}", "BATCHLOGNO", "/B" + cribBin);
        }

        [Fact]
        public void Adjust_submit_with_an_unknown_bin_sets_the_good_bin_and_logs_the_unknown_one_as_failed()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            AdjustController c = Behind(new AdjustController(), NewUser(tag), crib);

            // The unknown bin comes first in the list, yet the good bin is still set and the call
            // still answers "Success".
            var adjustments = new List<BinAdjustment> { new BinAdjustment { CribBin = crib + "-X" + tag, NewQuantity = 1 }, new BinAdjustment { CribBin = bin.CribBin, NewQuantity = 4 } };
            Assert.Equal("Success", Content<string>(c.SubmitTransactions(adjustments)));

            Assert.Equal(4, STATION.Get(bin.CribBin).BinQuantity);
            Assert.Equal((int)BatchStatusCode.Failed, LoggedRow(crib + "-X" + tag).BatchStatusCode);
        }

        [Fact]
        public void Count_submit_with_an_unknown_bin_sets_the_good_bin_and_logs_the_unknown_one_as_failed()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            CountController c = Behind(new CountController(), NewUser(tag), crib);

            var counts = new List<BinCount> { new BinCount { CribBin = crib + "-X" + tag, Quantity = 1 }, new BinCount { CribBin = bin.CribBin, Quantity = 8 } };
            Assert.Equal("Success", Content<string>(c.Submit(counts)));

            Assert.Equal(8, STATION.Get(bin.CribBin).BinQuantity);
            // Count submissions log their rows with batch mode "ADJUST".
            Assert.Equal("ADJUST", LoggedRow(crib + "-X" + tag).BatchMode);
        }

        [Fact]
        public void Issue_batch_submit_queues_rows_that_batch_processing_issues_or_fails()
        {
            string tag = Tag();
            short crib = NewCrib();
            STATION bin = NewBin(crib, NewItem(tag).ItemNumber, tag, 10);
            EMPLOYEE e = NewUser(tag);
            IssueController c = Behind(new IssueController(), e, crib);

            var request = new Models.IssueManager { employeeid = e.Id, bins = { new Models.IssueBin { cribbin = bin.CribBin, quantity = 3 }, new Models.IssueBin { cribbin = crib + "-X" + tag, quantity = 1 } } };
            // BatchSubmit only queues: the bin's batch row is stored with status 0.
            Assert.IsAssignableFrom<OkNegotiatedContentResult<string>>(c.BatchSubmit(request).Result);
            BatchLog queued = LoggedRow(bin.CribBin);
            Assert.Equal(0, queued.BatchStatusCode);

            int failures;
            // CheckBatchLog processes the queued batch by its id; it issues the known bin's row,
            // 10 - 3 = 7, and reports the unknown bin as its one failure.
            Assert.Equal(1, ValviVik.PrireZa.BOL.Managers.BatchManager.CheckBatchLog(queued.BatchLogBatchId.Value, out failures));
            Assert.Equal(1, failures);
            Assert.Equal(7, STATION.Get(bin.CribBin).BinQuantity);
            Assert.Equal((int)BatchStatusCode.StatusComplete, BatchLog.Get(queued.BatchLogNo).BatchStatusCode);
        }
    }
}
