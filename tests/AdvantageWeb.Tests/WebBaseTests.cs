/*
 * Tests the shared web base through its controllers. Most tests set request values with Post or
 * Behind.Request, build a controller, and bind a model from those values with Bind, the way MVC
 * binds an action parameter. They then call the action and read the stored rows back. Invoke goes
 * further: it runs an action by name through a ControllerActionInvoker subclass that keeps the
 * result instead of executing it, so the parameters are bound as they are for a real request. Each
 * test makes its own site and employees under a fresh tag. Rights given as text, such as
 * Employee:View Employee, decide what the signed-in user may do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AdvantageWeb.Controllers;
using Csla.WORMapper;
using PrireZa.Web.Base;
using PrireZa.ImportManager.Data;
using PrireZa.Web.Base.Util.Helper;
using ValviVik.PrireZa.Data;
using Xunit;
using WebUtilities = PrireZa.Web.Base.Util.Utilities;
using ImportUtilities = PrireZa.ImportManager.Data.Util.Utilities;

namespace AdvantageWeb.Tests
{
    /// <summary>The web base (006): its import of uploaded files and its property page controller.</summary>
    public class WebBaseTests
    {
        private static string Tag()
        {
            // Returns the first eight hex digits of a new Guid, used as a unique suffix for keys.
            // The upload test uses it where the other tests use Behind.Tag.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The object that the request's values describe, bound as the action's parameter is.</summary>
        private static M Bind<M>(Controller controller)
        {
            // ModelName obj with FallbackToEmptyPrefix lets posted names with no obj. prefix set
            // the model's properties. Binding errors go to the controller's own ModelState.
            ModelBindingContext binding = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(M)),
                ModelName = "obj",
                ModelState = controller.ViewData.ModelState,
                ValueProvider = ValueProviderFactories.Factories.GetValueProvider(controller.ControllerContext),
                FallbackToEmptyPrefix = true
            };
            // CMModelBinder does the binding in place of the default binder. The result is cast to
            // M, so a mismatched M fails with an invalid cast.
            return (M)new CMModelBinder().BindModel(controller.ControllerContext, binding);
        }

        private static CribBinController Post(string action, params string[] values)
        {
            // The values must be in place before the controller is built, which is why they are
            // set first.
            Behind.Request(Behind.Values(values));
            return Behind.Controller<CribBinController>(action);
        }

        /// <summary>Runs the action as MVC does for a request (its parameters bound from the request's values) and gives its result.</summary>
        private static PartialViewResult Invoke(Controller controller, string action)
        {
            ResultOf invoker = new ResultOf();
            // InvokeAction returns false when no action of that name is found, hence this
            // assertion. The cast below fails for any action that gives something other than a
            // partial view.
            Assert.True(invoker.InvokeAction(controller.ControllerContext, action));
            return (PartialViewResult)invoker.Result;
        }

        private class ResultOf : ControllerActionInvoker
        {
            public ActionResult Result;

            /// <summary>
            /// Overriding this keeps the action's result for the test and skips running it, so no
            /// view is rendered.
            /// </summary>
            protected override void InvokeActionResult(ControllerContext controllerContext, ActionResult actionResult)
            {
                Result = actionResult;
            }
        }

        [Fact]
        public void Grid_editing_on_the_bins_page_adds_updates_and_deletes_a_row()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            Crib crib = Behind.NewCrib(site.SiteID);
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "I" + tag;
            item.Save();
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);
            string key = crib.CribMember + "-" + tag;

            // The new row is posted with its key fields, an item, a comment and a date and time
            // given as text.
            CribBinController c = Post("AddNewEditGrid", "CribBin", key, "Crib", crib.CribMember.ToString(), "Bin", tag, "Item", item.ItemNumber, "Comments", "new", "DateLastCount", "2026-01-02 03:04:05");
            PartialViewResult grid = (PartialViewResult)c.AddNewEditGrid(Bind<STATION>(c));
            // A null EditError means the grid reported no failure for the add.
            Assert.Null(grid.ViewData["EditError"]);
            Assert.Equal("new", STATION.Get(key).Comments);
            Assert.Contains(key, ((System.Collections.IList)grid.Model).Cast<STATION>().Select(s => s.CribBin));

            // The row's form posts each of its fields with the row's value, one of them changed.
            STATION row = STATION.Get(key);
            // The update form is built from STATION's own public, writable, non-indexed properties
            // of simple types: primitives, string, decimal, DateTime and their nullable forms.
            // Each is posted with the row's current value as text, a null value becoming an empty
            // string, and only Comments is changed. DeclaredOnly leaves out inherited properties.
            List<string> form = new List<string>();
            foreach (var p in typeof(STATION).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
            {
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if ((t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)) && p.CanWrite && p.GetIndexParameters().Length == 0)
                    form.AddRange(new[] { p.Name, p.Name == "Comments" ? "changed " + tag : Convert.ToString(p.GetValue(row, null)) });
            }
            c = Post("UpdateEditGrid", form.ToArray());
            c.UpdateEditGrid(Bind<STATION>(c));
            Assert.Null(c.ViewData["EditError"]);
            STATION changed = STATION.Get(key);
            // These checks show that the unchanged fields, the date included, survive the round
            // trip through text.
            Assert.Equal("changed " + tag, changed.Comments);
            Assert.Equal(item.ItemNumber, changed.Item);
            Assert.Equal(tag, changed.Bin);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), changed.DateLastCount);

            // The delete posts only the row's key.
            c = Post("DeleteEditGrid", "CribBin", key);
            c.DeleteEditGrid(Bind<STATION>(c));
            Assert.Null(c.ViewData["EditError"]);
            Assert.Null(STATION.Get(key));
        }

        [Fact]
        public void A_file_linked_on_the_employee_page_is_written_with_the_employee()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            // The employee holds only the view right, which is enough to add a linked file to its
            // own page.
            EMPLOYEE emp = Behind.NewEmployee(tag, site.SiteID, "Employee:View Employee");
            Behind.SignIn(emp, site.SiteID);

            Behind.Request(Behind.Values("FileName", "manual-" + tag + ".pdf", "Description", "Manual " + tag));
            EmployeeController c = Behind.Controller<EmployeeController>("AddNewLinkedFilesGrid");
            // The file is added to the grid against the employee's Id, with null as the last
            // argument. The grid's model lists the file before anything is written.
            PartialViewResult grid = (PartialViewResult)c.AddNewLinkedFilesGrid(Bind<LinkedFiles>(c), emp.Id, null);
            Assert.Contains("manual-" + tag + ".pdf", ((IEnumerable<LinkedFiles>)grid.Model).Select(f => f.FileName));

            ((EMPLOYEE)HttpContext.Current.Session["EMPLOYEE_lastObject"]).Save();
            LinkedFiles row = LinkedFiles.GetFirst("KEYNAME={0}", "", emp.Id);
            Assert.Equal("manual-" + tag + ".pdf", row.FileName);
            Assert.Equal(1, row.TableType);
        }

        [Fact]
        public void A_lookup_grid_of_a_table_is_given_only_to_a_user_who_may_view_its_rows()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            EMPLOYEE viewer = Behind.NewEmployee(tag + "V", site.SiteID, "Employee:View Employee");
            // The first signed-in employee has no rights, so asking for the EMPLOYEE lookup grid
            // must throw.
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);

            Assert.Throws<InvalidOperationException>(() => Post("GridViewPartial", "TableName", "EMPLOYEE").GridViewPartial());

            Behind.SignIn(viewer, site.SiteID);
            // The viewer holds Employee:View Employee and gets a grid that includes itself.
            PartialViewResult grid = (PartialViewResult)Post("GridViewPartial", "TableName", "EMPLOYEE").GridViewPartial();
            Assert.Contains(viewer.Id, ((System.Collections.IList)grid.Model).Cast<EMPLOYEE>().Select(e => e.Id));
        }

        [Fact]
        public void The_generic_grid_takes_its_filter_from_the_server_and_not_from_the_request()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            Crib crib = Behind.NewCrib(site.SiteID);
            foreach (string bin in new[] { tag + "A", tag + "B" })
            {
                STATION s = STATION.Create();
                s.CribBin = crib.CribMember + "-" + bin;
                s.Crib = crib.CribMember;
                s.Bin = bin;
                s.Save();
            }
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);
            // The filter text is kept in session under a key unique to this tag. The request names
            // only that key, through sessionfilter, along with Param.
            HttpContext.Current.Session["BinOf" + tag] = "BIN={0}";

            // With the held filter BIN={0} and Param set to bin A, only bin A comes back.
            PartialViewResult held = Invoke(Post("_GenericGrid", "tblname", "STATION", "Param", tag + "A", "sessionfilter", "BinOf" + tag), "_GenericGrid");
            Assert.Equal(new[] { tag + "A" }, ((System.Collections.IList)held.Model).Cast<STATION>().Select(s => s.Bin).ToArray());

            // A filter posted in the request is not applied, so both bins are returned. The result
            // is narrowed to this tag's bins and sorted, because the grid lists other bins too.
            PartialViewResult posted = Invoke(Post("_GenericGrid", "tblname", "STATION", "Filter", "BIN={0}", "Param", tag + "A"), "_GenericGrid");
            Assert.Equal(new[] { tag + "A", tag + "B" }, ((System.Collections.IList)posted.Model).Cast<STATION>().Where(s => s.Bin != null && s.Bin.StartsWith(tag)).Select(s => s.Bin).OrderBy(b => b).ToArray());
        }

        [Fact]
        public void A_record_is_deleted_from_the_delete_page_or_the_edit_grid_only_for_a_user_with_delete_rights()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            EMPLOYEE onPage = Behind.NewEmployee(tag + "P", site.SiteID), inGrid = Behind.NewEmployee(tag + "G", site.SiteID);
            // This user may only view, so both delete routes must refuse. The Delete page throws,
            // the edit grid sets EditError, and both employees stay stored.
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID, "Employee:View Employee"), site.SiteID);

            Behind.Request(Behind.Values("KeyValue", onPage.Id));
            Assert.Throws<InvalidOperationException>(() => Behind.Controller<EmployeeController>("Delete").Delete(new FormCollection()));
            Behind.Request(Behind.Values("Id", inGrid.Id));
            EmployeeController c = Behind.Controller<EmployeeController>("DeleteEditGrid");
            c.DeleteEditGrid(Bind<EMPLOYEE>(c));
            Assert.NotNull(c.ViewData["EditError"]);
            Assert.NotNull(EMPLOYEE.Get(onPage.Id));
            Assert.NotNull(EMPLOYEE.Get(inGrid.Id));

            // An employee holding Employee:Delete Employee then deletes both. The Delete page
            // redirects to the Employees action and the grid reports no error.
            Behind.SignIn(Behind.NewEmployee(tag + "D", site.SiteID, "Employee:Delete Employee"), site.SiteID);
            Behind.Request(Behind.Values("KeyValue", onPage.Id));
            RedirectToRouteResult done = (RedirectToRouteResult)Behind.Controller<EmployeeController>("Delete").Delete(new FormCollection());
            Assert.Equal("Employees", done.RouteValues["action"]);
            Behind.Request(Behind.Values("Id", inGrid.Id));
            c = Behind.Controller<EmployeeController>("DeleteEditGrid");
            c.DeleteEditGrid(Bind<EMPLOYEE>(c));
            Assert.Null(c.ViewData["EditError"]);
            Assert.Null(EMPLOYEE.Get(onPage.Id));
            Assert.Null(EMPLOYEE.Get(inGrid.Id));
        }

        [Fact]
        public void Clearing_the_page_session_forgets_the_object_last_shown()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            EMPLOYEE emp = Behind.NewEmployee(tag, site.SiteID, "Employee:View Employee");
            Behind.SignIn(emp, site.SiteID);

            // Showing the properties page leaves the employee in session under
            // EMPLOYEE_lastObject, and ClearPageSession must remove it.
            Behind.Controller<EmployeeController>("Properties", emp.Id).Properties(emp.Id);
            Assert.NotNull(HttpContext.Current.Session["EMPLOYEE_lastObject"]);
            Behind.Request(Behind.Values());
            Behind.Controller<EmployeeController>("ClearPageSession").ClearPageSession();
            Assert.Null(HttpContext.Current.Session["EMPLOYEE_lastObject"]);
        }

        [Fact]
        public void Under_crib_security_each_user_of_a_site_gets_the_crib_they_may_use()
        {
            string tag = Behind.Tag();
            SiteProfile site = Behind.NewSite(tag);
            Crib c1 = Behind.NewCrib(site.SiteID), c2 = Behind.NewCrib(site.SiteID);
            EMPLOYEE first = Behind.NewEmployee(tag + "A", site.SiteID), second = Behind.NewEmployee(tag + "B", site.SiteID);
            // Each employee is given a different crib, and the object returned by Save is the one
            // later signed in.
            first.AddCrib(c1);
            first = first.Save();
            second.AddCrib(c2);
            second = second.Save();
            // The global CribSecurity option is read first and written back in finally, so turning
            // it on does not outlast this test, even when an assertion fails.
            bool cribSecurity = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity;
            ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Write("Options", "CribSecurity", true);
            try
            {
                Behind.SignIn(first, site.SiteID);
                // With crib security on, each sign-in must make that employee's crib current: c1
                // for first, then c2 for second.
                Assert.Equal(c1.CribMember, Crib.Provider.CurrentCrib);
                Behind.SignIn(second, site.SiteID);
                Assert.Equal(c2.CribMember, Crib.Provider.CurrentCrib);
            }
            finally
            {
                ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Write("Options", "CribSecurity", cribSecurity);
            }
        }

        [Fact]
        public void An_uploaded_user_table_file_is_staged_then_imported_into_the_live_table()
        {
            string tag = Tag();
            SiteProfile site = Behind.NewSite(tag);
            Behind.SignIn(Behind.NewEmployee(tag, site.SiteID), site.SiteID);
            // A random job number from 1000000 to 1999999 keeps this run's staged rows apart by
            // JOBID.
            int job = new Random().Next(1000000, 2000000);
            string file = Path.Combine(Path.GetTempPath(), "pUser1-" + tag + ".csv");
            // The file is one header and one data row. The quoted Name holds a comma that must
            // come through staging as a single field.
            File.WriteAllText(file, "ID,Name,Comments,UserLocalID\r\nU" + tag + ",\"Press, " + tag + "\",from upload,L" + tag + "\r\n");

            XmlHelper.XmlFileSave("pUser1", file);
            // The file is handed over with XmlFileSave and staged by ImportPendingData under the
            // site and the job. The staged row is then found by its ID and that JOBID.
            WebUtilities.ImportPendingData("pUser1", site.SiteID, job);

            pUser1 staged = WORMapperBusinessBase<pUser1>.GetFirst("ID={0} AND JOBID={1}", "", "U" + tag, job);
            Assert.NotNull(staged);
            Assert.Equal("Press, " + tag, staged.Name);
            // Staging must stamp the row with the site it was imported for.
            Assert.Equal(site.SiteID, staged.UserSiteID);

            StringWriter xml = new StringWriter();
            // The staged row's RecordID picks the pending row that is written as XML into the
            // StringWriter.
            ImportUtilities.CreateXmlImport<pUser1>("pUser1", typeof(User1), staged.RecordID.ToString(), xml);
            int count;
            // The import returns the broken rules for each failed record, and count is an out
            // value the test does not check. An empty dictionary means no record failed.
            Dictionary<string, Dictionary<string, string>> broken = WebUtilities.CreatePrireZaRecord("pUser1", xml.ToString(), "Import", job.ToString(), out count);

            Assert.Empty(broken);
            User1 live = User1.Get("U" + tag);
            Assert.NotNull(live);
            Assert.Equal("Press, " + tag, live.Name);
            Assert.Equal("L" + tag, live.UserLocalID);
            // The staged row's PendingRecStatusNo is expected to read 3 once the import is done.
            Assert.Equal((byte?)3, WORMapperBusinessBase<pUser1>.Get(staged.RecordID).PendingRecStatusNo);
        }
    }
}
