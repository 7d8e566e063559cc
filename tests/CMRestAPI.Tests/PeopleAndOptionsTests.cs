/*
 * Exercises the employee, checkout, user-table, options and CMLock controllers by calling their
 * actions directly. Most of them run on a controller that RestSession.Behind has given a signed-in
 * employee's session and, when one is passed, a crib. Each test first saves its own rows, keyed by
 * a fresh RestSession.Tag, so the checks can use Single and exact counts in a shared database,
 * then asserts the result type and its content. The CMLock actions get no session: the scan body
 * travels as JSON in the request content, and the employee comes from its metadata or from the
 * unlock barcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Results;
using CMRestAPI.Controllers;
using CMRestAPI.Controllers.CMLock;
using CMRestAPI.Models;
using CMRestAPI.Models.CMLock;
using CMRestBase.Models;
using Newtonsoft.Json;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using Xunit;
using Crib = ValviVik.PrireZa.Data.Crib;
using Employee = CMRestAPI.Controllers.Employee;

namespace CMRestAPI.Tests
{
    /// <summary>Employees, checkouts, user tables, options and CMLock, from just behind their authorization filters.</summary>
    public class PeopleAndOptionsTests
    {
        [Fact]
        public void An_employee_is_read_and_his_crib_permissions_come_from_his_rights()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "pw");
            Crib crib = RestSession.NewCrib("E" + tag);
            var controller = RestSession.Behind(new EmployeesController(), e, crib.CribMember);

            // NewEmployee sets the last name to "R" plus the tag, and Get for the employee's id
            // must return that name.
            var one = Assert.IsType<OkNegotiatedContentResult<Employee>>(controller.Get(e.Id));
            Assert.Equal("R" + tag, one.Content.lastname);
            // NewEmployee grants only Transaction:Issue Items, so the crib permissions are
            // expected to show Issue allowed and Receive not.
            var perms = Assert.IsType<OkNegotiatedContentResult<PermissionInfo>>(controller.GetCribPermission(crib.CribMember));
            Assert.True(perms.Content.Issue);
            Assert.False(perms.Content.Receive);
        }

        [Fact]
        public void The_vending_employees_of_a_crib_without_a_site_come_with_their_rights()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "pw");
            // Adds a primary-scope grant for Transaction:Return Items on top of the Issue Items
            // grant from NewEmployee. Save returns the stored employee, which replaces e before
            // the session is built.
            e.AddExtPermission(FunctionNames.GetFirst("FUNCTIONGRPNAME={0} AND FUNCTIONNAME={1}", "FUNCTIONID", "Transaction", "Return Items").FunctionId, ExtSecurityType.Grant, SecurityScope.Primary);
            e = e.Save();
            Crib crib = RestSession.NewCrib("V" + tag);
            var controller = RestSession.Behind(new EmployeesController(), e, crib.CribMember);

            // The crib has no SiteID set, so the session's SiteId comes from that siteless crib.
            // The list must still hold the new employee exactly once, with Return now allowed and
            // Receive still absent.
            var list = Assert.IsType<OkNegotiatedContentResult<List<SimpleEmployee>>>(controller.GetVendingEmployees(crib.CribMember));
            SimpleEmployee one = list.Content.Single(x => x.id == e.Id);
            Assert.True(one.permissionlist.Return);
            Assert.False(one.permissionlist.Receive);
        }

        [Fact]
        public void Checkouts_are_listed_by_employee_and_crib()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "pw");
            Crib crib = RestSession.NewCrib("K" + tag);
            // The checkout reaches the crib only through its bin, whose key is the crib number, a
            // dash and the tag, for example 12-ab34cd56 for crib 12.
            STATION bin = STATION.Create();
            bin.CribBin = crib.CribMember + "-" + tag;
            bin.Crib = crib.CribMember;
            bin.Item = "I" + tag;
            bin.Save();
            CHECKOUT c = CHECKOUT.Create();
            c.Employee = e.Id;
            c.Item = "I" + tag;
            c.CribBin = bin.CribBin;
            c.SerialID = "S" + tag;
            c.Quantity = 1;
            c.DateIssued = DateTime.Today;
            c.Save();
            var controller = RestSession.Behind(new CheckoutsController(), e, crib.CribMember);

            // The employee is new, so exactly one checkout must come back for him in this crib.
            // The vending lookup below finds the same checkout by its serial id alone and must
            // report his id.
            var mobile = Assert.IsType<OkNegotiatedContentResult<List<Checkout>>>(controller.MobileGetCheckout(e.Id, null, null, null, crib.CribMember));
            Checkout one = Assert.Single(mobile.Content);
            Assert.Equal("S" + tag, one.serialid);
            var vending = Assert.IsType<OkNegotiatedContentResult<List<Checkout>>>(controller.GetCheckout(null, "S" + tag));
            Assert.Equal(e.Id, Assert.Single(vending.Content).employee);
        }

        [Fact]
        public void A_user_table_row_is_read_and_counted()
        {
            string tag = RestSession.Tag();
            User1 u = User1.Create();
            u.Id = "U" + tag;
            u.Name = "Dept " + tag;
            u.UserLocalID = "L" + tag;
            u.Save();
            // No crib is passed, so Behind takes the session's site from the employee rather than
            // from a crib.
            var controller = RestSession.Behind(new UDFsController(), RestSession.NewEmployee(tag, "pw"), null);

            // Table number 1 reads User1, the table that the options test below also pairs with
            // number 1.
            var one = Assert.IsType<OkNegotiatedContentResult<UDFRecord>>(controller.GetUDF(1, "U" + tag));
            Assert.Equal("Dept " + tag, one.Content.name);
            Assert.Equal("L" + tag, one.Content.userlocalid);
            var criteria = new Criteria();
            criteria.filter["ID"] = "U" + tag;
            // Counting with a filter on the ID column must find only the row saved above.
            Assert.Equal(1, Assert.IsType<OkNegotiatedContentResult<int>>(controller.GetCount(1, criteria)).Content);
            // The UDF infos list tables 1 to 6, so table number 7 is expected to be refused with a
            // bad request rather than read.
            Assert.IsType<BadRequestErrorMessageResult>(controller.GetUDF(7, "U" + tag));
        }

        [Fact]
        public void Options_give_the_password_option_the_udf_infos_the_azure_config_and_the_barcode_mappings()
        {
            string tag = RestSession.Tag();
            Crib crib = RestSession.NewCrib("O" + tag);
            var controller = RestSession.Behind(new OptionsController(), RestSession.NewEmployee(tag, "pw"), crib.CribMember);

            var global = Assert.IsType<OkNegotiatedContentResult<GlobalOptions>>(controller.GlobalOptions());
            // The password option must equal the Database/OptionType global setting, read with 0
            // as its default.
            Assert.Equal(ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Database", "OptionType", 0), global.Content.PasswordEncryptionOption);
            var udfs = Assert.IsType<OkNegotiatedContentResult<List<UDFInfo>>>(controller.GetUDFInfos(crib.CribMember));
            // Only the first six entries are checked, in order, so the list may hold more tables
            // after them.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, udfs.Content.Select(x => x.tablenumber).Take(6).ToArray());
            Assert.Equal("User1", udfs.Content[0].table);
            var azure = Assert.IsType<OkNegotiatedContentResult<AzureConfig>>(controller.AzureConfig());
            Assert.Equal("https://login.microsoftonline.com/", azure.Content.authority);

            BarCodeMapping map = BarCodeMapping.Create();
            map.SiteID = "S" + tag;
            map.BarCodePattern = "P" + tag;
            map.Save();
            // The mappings are serialized with the JSON settings that WebApiConfig.Register
            // installs, so the check sees the member name and value the service would send: a
            // Pattern member holding "P" plus the tag.
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            var mappings = Assert.IsType<OkNegotiatedContentResult<ValviVik.PrireZa.BOL.Util.BarCodeMappingList>>(controller.GetList("S" + tag));
            Assert.Contains("\"Pattern\":\"P" + tag + "\"", JsonConvert.SerializeObject(mappings.Content, config.Formatters.JsonFormatter.SerializerSettings));
        }

        [Fact]
        public void A_lock_event_writes_one_batch_row_per_scanned_item_and_unlock_needs_a_known_employee()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "pw");
            Crib crib = RestSession.NewCrib("L" + tag);
            // Four scans on one lock. The test expects ISSUE to write no row, and each item
            // barcode to write one row with its qualifier upper-cased. Q3 should set quantity 3 on
            // the row of the item scanned just before it, which leaves B with no quantity.
            var scans = new CMLockEventModel
            {
                eventobject = new CMLockEventObject
                {
                    metadata = new CMLockMetadata { cribnumber = crib.CribMember, employee = e.Id },
                    activities = new List<CMLockActivity>
                    {
                        new CMLockActivity { id = 1, activityType = 9, lockId = tag, barcodevalue = "ISSUE" },
                        new CMLockActivity { id = 2, activityType = 9, lockId = tag, barcodevalue = "A" + tag },
                        new CMLockActivity { id = 3, activityType = 9, lockId = tag, barcodevalue = "Q3" },
                        new CMLockActivity { id = 4, activityType = 9, lockId = tag, barcodevalue = "B" + tag },
                    }
                }
            };
            // No session is set here. The action reads the serialized model from the request
            // content, and .Result waits on its task.
            var controller = new CMLockController { Configuration = new HttpConfiguration(), Request = new HttpRequestMessage { Content = new StringContent(JsonConvert.SerializeObject(scans)) } };
            Assert.IsType<OkResult>(controller.CMLockScanCollection().Result);

            // Rows are found by their device id, which is "CMLock-" followed by the lock id, here
            // the tag.
            var rows = BatchLog.GetReadOnlyList("BATCHDEVICEID = {0}", "BATCHITEMQUALIFIER", "CMLock-" + tag).ToList();
            Assert.Equal(new[] { ("A" + tag).ToUpper(), ("B" + tag).ToUpper() }, rows.Select(r => r.BatchItemQualifier).ToArray());
            Assert.Equal(3, rows[0].BatchQuantity);
            Assert.Null(rows[1].BatchQuantity);
            // Every row must carry the employee named in the scan metadata.
            Assert.All(rows, r => Assert.Equal(e.Id, r.BatchEmployee));

            var unlock = new CMLockController { Configuration = new HttpConfiguration(), Request = new HttpRequestMessage() };
            // A barcode that matches no employee id is expected to be refused with Unauthorized.
            Assert.IsType<UnauthorizedResult>(unlock.Unlock(new CMLockUnlockModel { lockId = tag, lockExternalId = crib.CribMember, barcode = "nobody" + tag }).Result);
        }

        [Fact]
        public void Unlock_by_the_lock_crib_lets_in_an_employee_with_vending_access_there()
        {
            string tag = RestSession.Tag();
            EMPLOYEE e = RestSession.NewEmployee(tag, "pw");
            Crib crib = RestSession.NewCrib("L" + tag);
            // The crib gets the DEFAULT site and is saved before the unlock. The barcode here is
            // the new employee's own id, and Unlock is expected to return Ok.
            crib.SiteID = "DEFAULT";
            crib = crib.Save();

            var unlock = new CMLockController { Configuration = new HttpConfiguration(), Request = new HttpRequestMessage() };
            Assert.IsType<OkResult>(unlock.Unlock(new CMLockUnlockModel { lockId = tag, lockExternalId = crib.CribMember, barcode = e.Id }).Result);
        }
    }
}
