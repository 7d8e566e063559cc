/*
 * Calls the Solvelin controllers' actions directly on freshly constructed controllers, with no
 * request or session, and checks the database rows they leave. A separate test runs
 * SolvelinAuthorizationAttribute against a hand-built action context. Most tests create rows
 * through an action, read them back through the data classes or a query action, then delete them
 * and check they are gone. Keys come from the local upper-cased Tag, and cribs come from FreeKeys
 * so that bin keys don't clash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Results;
using CMRestAPI.Controllers.Solvelin;
using CMRestAPI.Filters.Solvelin;
using CMRestAPI.Models.Solvelin;
using CMRestAPI.Models.Solvelin.ResponseModels;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Xunit;

namespace CMRestAPI.Tests
{
    /// <summary>
    /// The Solvelin integration's actions, called in-process on the prireza database, and
    /// the API-key check in front of them.
    /// </summary>
    public class SolvelinTests
    {
        private static string Tag()
        {
            // Eight hex digits of a new GUID, upper-cased, for example 3F2A9C01.
            return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        /// <summary>
        /// The site the employees belong to, there already: a new site is refused by the licence
        /// (SiteProfile's site count), so the test works on an installed one.
        /// </summary>
        private static string InstalledSite()
        {
            // Inserts the SOLVELIN site only when no row has that id yet, so repeated runs reuse
            // the same row instead of inserting it again.
            Csla.WORMapper.SQLCommandParams.Execute("INSERT INTO SITEPROFILE (SITEID) SELECT {0} WHERE NOT EXISTS (SELECT 1 FROM SITEPROFILE WHERE SITEID = {0})", "Base", "SOLVELIN");
            return "SOLVELIN";
        }

        private static HttpStatusCode? Authorize(string key)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/v1/solvelin/item/X");
            request.SetConfiguration(new HttpConfiguration());
            // A null key leaves the header out altogether, which is the missing-key case.
            if (key != null)
                request.Headers.Add(SolvelinAuthorizationAttribute.HeaderName, key);
            // The filter signals a refusal by setting context.Response, so a null response means
            // the request was let through.
            HttpActionContext context = new HttpActionContext(new HttpControllerContext { Request = request }, new ReflectedHttpActionDescriptor());
            new SolvelinAuthorizationAttribute().OnAuthorization(context);
            return context.Response == null ? (HttpStatusCode?)null : context.Response.StatusCode;
        }

        [Fact]
        public void The_api_key_stored_in_the_options_is_required()
        {
            string key = "K" + Tag();
            // Stores the key under the option section and key that the attribute exposes. A
            // request with no header and one with the key plus an extra X must both be refused;
            // only the exact key passes.
            GlobalSettingsCache.Write(SolvelinAuthorizationAttribute.OptionSection, SolvelinAuthorizationAttribute.OptionKey, key);

            Assert.Equal(HttpStatusCode.Unauthorized, Authorize(null));
            Assert.Equal(HttpStatusCode.Unauthorized, Authorize(key + "X"));
            Assert.Null(Authorize(key));
        }

        [Fact]
        public void Bins_are_created_counted_moved_and_deleted()
        {
            string tag = Tag();
            // FreeKeys supplies an unused crib number, and the crib row must exist before bins are
            // created in it.
            short crib = PrireZa.Tests.FreeKeys.Crib();
            Crib row = Crib.Create();
            row.CribMember = crib;
            row.Save();
            BinController c = new BinController();

            // CreateBin is expected to key the bin as crib, dash and bin name, copy the CPN into
            // UDFCPN and set StopOrdering. The location id shows up in UDFvl_id, checked after the
            // move below.
            Assert.IsType<OkResult>(c.CreateBin(new BinModel { Crib = crib, Bin = tag, ItemNumber = "I" + tag, locationid = "L" + tag, UDFCPN = "CPN" + tag, Maximum = 9 }));
            string cribBin = crib + "-" + tag;
            STATION s = STATION.Get(cribBin);
            Assert.Equal("I" + tag, s.Item);
            Assert.Equal("CPN" + tag, s["UDFCPN"]);
            Assert.True(s.StopOrdering);

            Assert.IsType<OkResult>(c.ChangeQuantity(new BinQuantityModel { Cribbin = cribBin, Quantity = 5 }));
            Assert.Equal(5, STATION.Get(cribBin).BinQuantity);

            // ChangeLocation renames the bin: the old key no longer exists, and the new key, the
            // old one plus B, keeps the location id.
            Assert.IsType<OkResult>(c.ChangeLocation(new BinChangeModel { CurrentCribbin = cribBin, NewLocation = cribBin + "B" }));
            Assert.Null(STATION.Get(cribBin));
            Assert.Equal("L" + tag, STATION.Get(cribBin + "B")["UDFvl_id"]);

            Assert.IsType<OkResult>(c.DeleteBin(cribBin + "B"));
            Assert.Null(STATION.Get(cribBin + "B"));
            // After the delete, a quantity change on the first key must be a bad request, because
            // no bin has that key any longer.
            Assert.IsType<BadRequestErrorMessageResult>(c.ChangeQuantity(new BinQuantityModel { Cribbin = cribBin, Quantity = 1 }));
        }

        [Fact]
        public void A_craft_code_is_created_and_deleted()
        {
            string code = "C" + Tag();
            CraftCodeController c = new CraftCodeController();

            Assert.IsType<OkResult>(c.CreateCraftCode(new CraftCodeModel { CraftCode = code, CraftCodeSiteID = "DEFAULT", CraftDescription = "Welders" }));
            Assert.Equal("Welders", CraftCode.Get(code).CraftDescription);

            Assert.IsType<OkResult>(c.DeleteCraftCode(code));
            Assert.Null(CraftCode.Get(code));
        }

        [Fact]
        public void An_employee_is_added_given_a_craft_and_a_security_group_queried_and_deleted()
        {
            string tag = Tag();
            string id = "E" + tag;
            string site = InstalledSite();
            EmployeeController c = new EmployeeController();
            // User1 to User4 all point at an id that no user table holds yet. The User4 check
            // expects the call to create that row, with the id also used as its name.
            Assert.IsType<OkResult>(c.Employee(new EmployeeModel { EmployeeID = id, FirstName = "Ann", LastName = tag, EmployeeSiteID = site, User1ID = "U" + tag, User2ID = "U" + tag, User3ID = "U" + tag, User4ID = "U" + tag }));
            Assert.Equal(tag, EMPLOYEE.Get(id).LastName);
            Assert.Equal("U" + tag, User4.Get("U" + tag).Name);

            // The craft code must exist before it is given to the employee.
            new CraftCodeController().CreateCraftCode(new CraftCodeModel { CraftCode = "C" + tag, CraftCodeSiteID = "DEFAULT" });
            Assert.IsType<OkResult>(c.AddEmployeeCraft(new EmployeeCraftCodeModel { EmployeeID = id, CraftCode = "C" + tag }));
            SecurityGrp grp = SecurityGrp.Create();
            grp.SecurityGrpName = "G" + tag;
            grp = grp.Save();
            Assert.IsType<OkResult>(c.AddEmployeeSecurityGrp(new EmployeeSecurityGrpModel { EmployeeID = id, SecurityGrpName = "G" + tag }));

            // The query must report the group just created, by its number, and show the employee
            // as active.
            var security = Assert.IsType<OkNegotiatedContentResult<EmployeeSecurityGrpResponseModel>>(c.QueryEmployeeSecurity(id)).Content;
            Assert.Equal(grp.SecurityGrpId, security.SecurityGrpNo);
            Assert.True(security.IsActive);
            Assert.Equal(1, EmployeeCraft.Count("EMPLOYEEID={0} AND CRAFTCODE={1}", id, "C" + tag));

            Assert.IsType<OkResult>(c.DeleteEmployee(id));
            Assert.IsType<BadRequestErrorMessageResult>(c.QueryEmployee(id));
        }

        [Fact]
        public void Solvelin_item_update_adds_or_changes_an_INVENTRY_row()
        {
            string item = "I" + Tag();
            ItemController c = new ItemController();

            VENDOR vendor = VENDOR.Create();
            vendor.VendorNumber = "V" + item;
            vendor.Save();
            // The first update creates the item with a primary vendor. The second leaves the
            // vendor out and changes the description and the item code, which lands in
            // UDFItemCode. The vendor stays "V" plus the item, and the same linked file sent twice
            // still gives one linked file.
            Assert.IsType<OkResult>(c.UpdateItem(new ItemModel { ItemNumber = item, Description1 = "Drill", ItemType = 1, ItemCode = "DB", VendorNumber = "V" + item, LinkedFilePath = "c:\\docs\\drill.pdf", LinkedFileDescription = "Sheet" }));
            Assert.IsType<OkResult>(c.UpdateItem(new ItemModel { ItemNumber = item, Description1 = "Drill 6mm", ItemType = 1, ItemCode = "DB6", LinkedFilePath = "c:\\docs\\drill.pdf", LinkedFileDescription = "Sheet" }));
            INVENTRY row = INVENTRY.Get(item);
            Assert.Equal("Drill 6mm", row.Description1);
            Assert.Equal("DB6", row["UDFItemCode"]);
            Assert.Equal(1, row.LinkedFilesList.Count);
            Assert.Equal("V" + item, row.PrimaryVendor.VendorNumber);

            new CraftCodeController().CreateCraftCode(new CraftCodeModel { CraftCode = "C" + item, CraftCodeSiteID = "DEFAULT" });
            // A limit of 3 with interval 7, for the craft code just created, must be stored on the
            // item's ITEMLIMIT row.
            Assert.IsType<OkResult>(c.AddItemLimit(new ItemLimitModel { ItemNumber = item, CraftCode = "C" + item, ItemLimit = 3, ItemLimitInterval = 7 }));
            Assert.Equal(3, ITEMLIMIT.GetFirst("ItemNumber = {0}", string.Empty, item).ItemLimit);

            ItemResponseModel answer = Assert.IsType<OkNegotiatedContentResult<ItemResponseModel>>(c.QueryItem(item)).Content;
            Assert.Equal("DB6", answer.ItemCode);
            Assert.Equal("Sheet", answer.LinkedFiles.Single().Description);
            Assert.True(answer.IsActive);

            short crib = PrireZa.Tests.FreeKeys.Crib();
            Crib binCrib = Crib.Create();
            binCrib.CribMember = crib;
            binCrib.Save();
            // A bin holding the item lets the test see what the delete does to it: the bin row
            // remains, but its item is cleared.
            new BinController().CreateBin(new BinModel { Crib = crib, Bin = item, ItemNumber = item });
            Assert.IsType<OkResult>(c.DeleteItem(item));
            Assert.Null(INVENTRY.Get(item));
            Assert.Null(STATION.Get(crib + "-" + item).Item);
        }

        [Fact]
        public void An_item_limit_group_takes_its_items_and_limits_and_is_deleted()
        {
            string tag = Tag();
            ItemGroupLimitController c = new ItemGroupLimitController();
            // The group is posted twice, first with items A and B and limit 2, then with only B
            // and limit 4. The second post is expected to replace the item list and the limit
            // rather than add to them. The craft code, never created in this test, must exist
            // afterwards.
            ItemLimitGroupModel model = new ItemLimitGroupModel { GroupName = "G" + tag, SiteID = "DEFAULT", ItemNumbers = new List<string> { "A" + tag, "B" + tag } };
            model.Limits.Add(new ItemLimitGroupLimitModel { CraftCode = "C" + tag, ItemLimit = 2, ItemLimitInterval = 1 });
            Assert.IsType<OkResult>(c.AddItemLimitGroup(model));

            model.ItemNumbers = new List<string> { "B" + tag };
            model.Limits[0].ItemLimit = 4;
            Assert.IsType<OkResult>(c.AddItemLimitGroup(model));

            ItemLimitGrp grp = ItemLimitGrp.GetFirst("GRPNAME={0}", string.Empty, "G" + tag);
            Assert.Equal(new[] { "B" + tag }, ItemLimitGrpExt.GetList("ITEMLIMITGRPNO={0}", string.Empty, grp.ItemLimitGrpNo).Select(x => x.ItemNumber).ToArray());
            Assert.Equal(4, ItemLimitGrpLimit.GetFirst("ITEMLIMITGRPNO={0}", string.Empty, grp.ItemLimitGrpNo).ItemLimit);
            Assert.NotNull(CraftCode.Get("C" + tag));

            // The group is deleted by its name and site.
            Assert.IsType<OkResult>(c.DeleteItemLimitGroup("G" + tag, "DEFAULT"));
            Assert.Null(ItemLimitGrp.GetFirst("GRPNAME={0}", string.Empty, "G" + tag));
        }

        [Fact]
        public void A_PO_line_is_created_and_the_PO_queried()
        {
            string vendorPO = "P" + Tag();
            POController c = new POController();
            // Two lines go to one vendor PO in crib 5. The expected bin keys 05-A3 and 05-A4 have
            // the crib written with two digits, and the line quantities must add up to 10 + 2 = 12
            // on the PO number the query returns.
            Assert.IsType<OkResult>(c.CreatePOLineItem(new PODetailModel { VendorPO = vendorPO, SiteID = "DEFAULT", Item = "I1", Crib = 5, Bin = "A3", Quantity = 10, DateOrdered = DateTime.Today }));
            Assert.IsType<OkResult>(c.CreatePOLineItem(new PODetailModel { VendorPO = vendorPO, SiteID = "DEFAULT", Item = "I2", Crib = 5, Bin = "A4", Quantity = 2 }));

            POResponseModel answer = Assert.IsType<OkNegotiatedContentResult<POResponseModel>>(c.QueryPO(vendorPO)).Content;
            Assert.Equal(vendorPO, answer.POData.VendorPO);
            Assert.Equal(new[] { "05-A3", "05-A4" }, answer.POLines.Select(x => x.CribBin).OrderBy(x => x).ToArray());
            Assert.Equal(12, PODETAIL.GetList("PONUMBER={0}", string.Empty, answer.POData.PONumber).Sum(x => x.Quantity ?? 0));
        }

        [Fact]
        public void A_transaction_is_queried_with_its_cost_center_and_reason()
        {
            string tag = Tag();
            // The cost center name comes from the User1 row this call adds; the transaction refers
            // to that row by id only.
            new UDFController().AddUser1Record(new UserDefinedFieldModel { ID = "U" + tag, Name = "Paint shop" });
            TRANS t = TRANS.Create();
            t.Item = "I" + tag;
            t.Quantity = 4;
            t.Crib = 3;
            t.Bin = tag;
            t.User1 = "U" + tag;
            t.TypeDescription = "ISSUE";
            t.Transdate = DateTime.Now;
            t = t.Save();
            // The reason code sits on a TRANSDETAIL row tied to the transaction number, and the
            // query is expected to return it with the transaction.
            TRANSDETAIL d = TRANSDETAIL.Create();
            d.TransNo = t.Transnumber;
            d.TransReasonCode = "R" + tag;
            d.Save();

            // QueryTransaction takes the transaction number as a string.
            TransactionResponseModel answer = Assert.IsType<OkNegotiatedContentResult<TransactionResponseModel>>(new TransactionController().QueryTransaction(t.Transnumber.ToString())).Content;
            Assert.Equal("Paint shop", answer.CostCenter1Name);
            Assert.Equal(4, answer.Quantity);
            Assert.Equal("R" + tag, answer.ReasonCode);
        }

        [Fact]
        public void User_table_records_and_their_cross_reference_are_added_and_deleted()
        {
            string tag = Tag();
            UDFController c = new UDFController();
            // User2 gets a site and User3 is saved as inactive; both are checked through the data
            // classes.
            Assert.IsType<OkResult>(c.AddUser2Record(new UserDefinedFieldModel { ID = "A" + tag, Name = "Line A", UserSiteID = "DEFAULT" }));
            Assert.IsType<OkResult>(c.AddUser3Record(new UserDefinedFieldModel { ID = "B" + tag, Name = "Line B", UserInactive = true }));
            Assert.Equal("Line A", User2.Get("A" + tag).Name);
            Assert.True(User3.Get("B" + tag).UserInactive);

            // The cross reference links the User2 id, type 2, to the User3 id, type 3. Deleting
            // with the same model must leave no row from the User2 id.
            Assert.IsType<OkResult>(c.AddUserXref(new UserXrefModel { FromID = "A" + tag, FromIDType = 2, ToID = "B" + tag, ToIDType = 3 }));
            Assert.Equal(1, UserXRef.Count("FROMID={0} AND TOID={1} AND FROMIDTYPE=2", "A" + tag, "B" + tag));
            Assert.IsType<OkResult>(c.DeleteUserXref(new UserXrefModel { FromID = "A" + tag, FromIDType = 2, ToID = "B" + tag, ToIDType = 3 }));
            Assert.Equal(0, UserXRef.Count("FROMID={0}", "A" + tag));

            Assert.IsType<OkResult>(c.DeleteUser3Record("B" + tag));
            Assert.Null(User3.Get("B" + tag));
        }
    }
}
