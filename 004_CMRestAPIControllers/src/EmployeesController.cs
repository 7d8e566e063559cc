/*
 * Serves employee lists and permission data to mobile and vending clients under the api/v1 prefix.
 * GetList builds a SQL filter from paging criteria, an active-employee condition and either
 * crib-based or site-based limits, then returns the matching employees. GetVendingEmployees builds
 * a larger filter for a crib and the cribs whose primary crib it is, and may merge in
 * access-level-3 employees fetched separately. It then calls GetEmployeesWithPermission once per
 * function, each time with a fresh copy of that final filter, and turns the resulting id lists
 * into permission flags on each employee. The remaining endpoints read the calling employee from
 * the request's session or defer to the base controller.
 */
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using Csla.WORMapper;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Crib = ValviVik.PrireZa.Data.Crib;
using EMPLOYEE = ValviVik.PrireZa.Data.EMPLOYEE;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Methods related to employees.
    /// </summary>
    [CmAuthorize(ObjectType = typeof(EMPLOYEE))]
    [RoutePrefix("api/v1")]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    [Route("{action=Get}")]
    public class EmployeesController : BaseController<Employee, EMPLOYEE>
    {
        /// <summary>
        /// Return list of Employees
        /// </summary>
        /// <param name="criteria">Used for paging</param>
        /// <param name="siteid">Optional Site ID.  If omitted then user's profile site is used.</param>
        /// <param name="cribfilter">Determine whether to retrieve data based on Crib permissions.</param>
        /// <returns></returns>
        [Route("mobile/employees")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of Employees", typeof(List<SimpleEmployee>))]
        public IHttpActionResult GetList(Criteria criteria = null, string siteid = null, bool? cribfilter = null)
        {
            // Paging criteria are optional, so a default Criteria is created and its sort and
            // paging fields can be read below.
            if (criteria == null)
            {
                criteria = new Criteria();
            }

            if (string.IsNullOrEmpty(criteria.sort))
            {
                // Sorting by Id when no sort is given keeps the page order the same between
                // requests.
                criteria.sort = "Id";
            }

            SQLFilterBuilder sqlFilter = new SQLFilterBuilder();
            // The criteria's own conditions come first, and every later condition is ANDed after
            // them.
            sqlFilter.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());

            // A null EmployeeInactive counts as active, so only rows with the flag set to 1 are
            // dropped.
            sqlFilter.AppendWhereSQL("AND", "(EmployeeInactive is null OR EmployeeInactive<>1)");
            // A true cribfilter limits by the current crib's settings; false or omitted uses the
            // site filter for siteid instead.
            if (cribfilter.HasValue && cribfilter.Value)
            {
                // When neither site filtering mode is active, a true cribfilter adds nothing
                // beyond the active-employee condition.
                if (SiteFilterManager.IsSiteFilteringActive || SiteFilterManager.IsSimpleSiteFilteringActive)
                {
                    if (GlobalSettingsCache.CribSecurity)
                    {
                        // With crib security on, access level 3 or higher passes on its own;
                        // others need a VEmployeeSiteCrib row for the current crib with both site
                        // and crib access options nonzero.
                        sqlFilter.AppendWhereSQL("AND",
                            @"(EmployeeAccessLevel>=3 OR EXISTS (SELECT * from VEmployeeSiteCrib WHERE EMPLOYEE.ID = VEmployeeSiteCrib.EMPLOYEEID AND SITEACCESSOPTION <> 0 and CribAccessOption <> 0 and VEmployeeSiteCrib.Crib = {0}))",
                            Crib.CurrentCrib.CribMember);
                    }
                    else if (SiteFilterManager.IsSimpleSiteFilteringActive)
                    {
                        // Simple site filtering without crib security admits employees of the
                        // current crib's site or of that site's parent.
                        sqlFilter.AppendWhereSQL("AND",
                            "(EmployeeSiteID={0} OR EmployeeSiteID={1})",
                            Crib.CurrentCrib.SiteID, Crib.CurrentCrib.SiteProfile.ParentSiteID);
                    }
                }
            }
            else
            {
                sqlFilter.AppendWhereSQL("AND", SiteFilterManager.GetSQLFilterBuilder(typeof(EMPLOYEE), siteid, null));
            }

            // The filter text and the parameters it gathered are passed together, along with the
            // sort and page settings.
            var list = ObjectListFactory.GetReadOnlyList(typeof(EMPLOYEE),
                                                    sqlFilter.GetFilterString(),
                                                    criteria.sort,
                                                    criteria.pagesize,
                                                    criteria.pageindex,
                                                    sqlFilter.Parameters);

            // Items are converted to SimpleEmployee, the lighter model named in the Swagger
            // response, not to Employee.
            var ret = BaseController<SimpleEmployee, EMPLOYEE>.ConvertList(list);

            return Ok(ret);
        }

        /// <summary>
        /// Returns active, login-enabled employees allowed at the given crib, each flagged with the
        /// functions they may use there.
        /// </summary>
        [Route("vending/employees")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of Employees", typeof(List<SimpleEmployee>))]
        public IHttpActionResult GetVendingEmployees(int crib)
        {
            // globalEmployees stays null unless a branch fetches level-3 employees; null later
            // means nothing is merged.
            IEnumerable<EMPLOYEE> globalEmployees = null, merged = null;
            // The site profile of the crib's SITEID decides the site group, the parent site and
            // whether crib access is checked.
            var clientSip = SiteProfile.Get(Crib.GetField<string>("SITEID", crib));

            // Both flags count as off when null. The trailing space matters: when no branch below
            // appends anything, the removal in the final else trims this space and not filter
            // text.
            SQLFilterBuilder sqlFilter = new SQLFilterBuilder("(EMPLOYEEINACTIVE=0 OR EMPLOYEEINACTIVE IS NULL) AND (LOGINDISABLED=0 OR LOGINDISABLED IS NULL) ");
            try
            {
                var cribFilter = GlobalSettingsCache.CribSecurity;

                var cribList = new List<int>
                                  {
                                      crib
                                  };

                // The list holds the crib itself and every crib whose PRIMARYCRIB is this crib;
                // for crib 5 with two such cribs it has three entries.
                cribList.AddRange(Crib.GetReadOnlyList("PRIMARYCRIB={0}", "CRIB", crib).Select(c => (int)c.CribMember));

                var cribParams = cribList.ToArray();
                // Transaction security is only honored when crib security is on.
                var checkTransSecurity = cribFilter && GlobalSettingsCache.Get("Options", "ATRTransSecurity", false);
                var siteFilter = SiteFilterManager.IsSiteFilteringActive || SiteFilterManager.IsSimpleSiteFilteringActive;
                // Only applies with crib security off and SiteCribAccessOption equal to 1 (null
                // counts as 0), so cribFilter and checkCribAccess are never both true.
                var checkCribAccess = !cribFilter && clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1;

                if (checkTransSecurity)
                {
                    // Level-3 employees are fetched from a copy of the base filter before crib
                    // conditions are added, and only need a scope-0 permission row; they are
                    // merged in later.
                    globalEmployees = FetchGlobalEmployeesToMerge(sqlFilter, 
                                                @"AND (EXISTS (select * from VEmployeePermissions v2 
                                        WHERE EMPLOYEE.ID = V2.EMPLOYEEID AND v2.SCOPETYPE = 0))");

                    // Each function id is looked up by its group and name.
                    int functionIdIssue = FunctionNames.GetField<int>("FUNCTIONID", new[] { "FUNCTIONGRPNAME", "FUNCTIONNAME" }, new object[] { "Transaction", "Issue Items" });
                    int functionIdReturn = FunctionNames.GetField<int>("FUNCTIONID", new[] { "FUNCTIONGRPNAME", "FUNCTIONNAME" }, new object[] { "Transaction", "Return Items" });
                    int functionIdTouchReturn = FunctionNames.GetField<int>("FUNCTIONID", new[] { "FUNCTIONGRPNAME", "FUNCTIONNAME" }, new object[] { "Touchscreen", "Return All Items" });

                    // Everyone else needs Issue, Return or Touchscreen Return All with scope 1, or
                    // scope 0 together with crib access option 1 for this crib only, not its
                    // secondary cribs.
                    sqlFilter.AppendFormat(@"and exists (
                                        select * from VEmployeePermissions v1 inner join VEmployeeSiteCrib v2 on v1.EMPLOYEEID = v2.EMPLOYEEID 
                                        WHERE Crib = {0} AND EMPLOYEE.ID = V1.EMPLOYEEID AND 
                                        (v1.FUNCTIONID = {1} OR v1.FUNCTIONID = {2} OR v1.FUNCTIONID = {3})
                                        AND (v1.SCOPETYPE = 1 OR (v1.SCOPETYPE = 0 AND v2.CRIBACCESSOPTION = 1)))

                                        ", crib, functionIdIssue, functionIdReturn, functionIdTouchReturn);
                }
                else if (siteFilter)
                {
                    // As in the transaction branch, level-3 employees come from the base filter
                    // alone, without the site clause.
                    globalEmployees = FetchGlobalEmployeesToMerge(sqlFilter);

                    sqlFilter.Append("AND (");

                    // One extra "(" is opened per crib clause that follows, so the crib EXISTS
                    // clause can join the site test inside one group; the closing side is settled
                    // at the ")" after the crib clause or by the trim in the final else.
                    if (cribFilter)
                    {
                        sqlFilter.Append("(");
                    }

                    if (cribFilter || checkCribAccess)
                    {
                        sqlFilter.Append("(");
                    }

                    // Gives every site in the crib site's group, or the site alone when it has no
                    // group.
                    var sites = SiteGroupSites(clientSip);
                    var strLiteral = new StringBuilder();

                    // Builds one numbered placeholder per site; three sites give "{0},{1},{2},"
                    // and the trailing comma is cut before use.
                    for (var i = 0; i < sites.Count; i++)
                    {
                        strLiteral.Append("{" + i + "},");
                    }

                    if (!string.IsNullOrEmpty(clientSip.ParentSiteID))
                    {
                        // The parent site is also admitted. Its {0} belongs to this AppendFormat
                        // call only, separate from the site list numbering.
                        sqlFilter.AppendFormat("EmployeeSiteId={0} OR ", clientSip.ParentSiteID);
                    }

                    // string.Format inserts the placeholder list and AppendFormat binds the sites
                    // to it. Three ")" are written: one for IN, two for the groups opened above.
                    sqlFilter.AppendFormat(string.Format("EmployeeSiteId IN ({0})))", strLiteral.Remove(strLiteral.Length - 1, 1)), sites.ToArray());
                }

                //Checks CribSecurity enabled or user is defined in SiteGroup. If User is defined in single site then no need of EmployeeSite crib permissions
                //Also check Global Setting Security, because Global Setting security takes care of employees site access
                if (!checkTransSecurity && (cribFilter || checkCribAccess))
                {
                    // Because this block requires transaction security off, crib security selects
                    // VEMPLOYEESITECRIB with SITEACCESSOPTION, and the checkCribAccess case
                    // selects EMPLOYEECRIB with CRIBACCESSOPTION.
                    string table = !checkTransSecurity && cribFilter ? "VEMPLOYEESITECRIB" : "EMPLOYEECRIB";

                    string column = !checkTransSecurity && cribFilter ? "SITEACCESSOPTION" : "CRIBACCESSOPTION";

                    // OR is used only when a site group is open, so an employee passes by site or
                    // by crib access; otherwise the crib test is ANDed on.
                    var outerCondition = !checkTransSecurity && cribFilter && siteFilter ? "OR" : "AND";

                    var strLiteral = new StringBuilder();
                    for (var i = 0; i < cribParams.Count(); i++)
                    {
                        strLiteral.Append("{" + i + "},");
                    }

                    string strEmpCrib = string.Empty;

                    if (checkCribAccess)
                    {
                        // The crib-access check demands an option of exactly 1, while the crib
                        // security form below accepts any nonzero value. Slot {0} is the
                        // placeholder list over cribParams and {3} the joining word.
                        strEmpCrib = string.Format(" {3} (EXISTS (SELECT * FROM {1} WHERE {2}=1 AND EMPLOYEE.ID = {1}.EMPLOYEEID AND {1}.CRIB IN ({0})))", strLiteral.Remove(strLiteral.Length - 1, 1), table, column, outerCondition);
                    }
                    else
                    {
                        strEmpCrib = string.Format(" {3} (EXISTS (SELECT * FROM {1} WHERE {2}<>0 AND EMPLOYEE.ID = {1}.EMPLOYEEID AND {1}.CRIB IN ({0})))", strLiteral.Remove(strLiteral.Length - 1, 1), table, column, outerCondition);
                    }

                    // The ints are boxed into an object array so each crib binds to its own
                    // placeholder.
                    sqlFilter.AppendFormat(strEmpCrib, cribParams.Select(c => (object)c).ToArray());

                    if (!checkTransSecurity && cribFilter && siteFilter)
                    {
                        // Closes the outer "AND (" group, leaving AND ((sites) OR (EXISTS ...)).
                        sqlFilter.Append(")");
                    }
                }
                else if (!checkTransSecurity)
                    sqlFilter.Remove(sqlFilter.Length - 1, 1);

                merged = EMPLOYEE.GetReadOnlyList(sqlFilter.GetFilterString(), "ID", sqlFilter.Parameters);

                if (globalEmployees != null)
                {
                    // The union drops level-3 employees already present, matched by Id ignoring
                    // case, and ToList makes the result a List.
                    merged = merged.Union(globalEmployees, new EmpComparer())
                                   .ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // merged is handed over as a non-generic IList, which ConvertList takes.
            var ret = BaseController<SimpleEmployee, EMPLOYEE>.ConvertList(merged as System.Collections.IList);

            //Permissions list for the entire crib except Issue
            var atrOptionsEmps = GetEmployeesWithPermission(crib,
                merged,
                globalEmployees,
                clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1,
                new SQLFilterBuilder(sqlFilter),
                "Misc",
                "ATR Options");

            // Like the ATR Options call, each call gets its own copy of the final filter so
            // sqlFilter is not altered between calls. The site crib access flag repeats the option
            // test without the crib security check, which the helper makes itself.
            var returnEmps = GetEmployeesWithPermission(crib,
                merged,
                globalEmployees,
                clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1,
                new SQLFilterBuilder(sqlFilter),
                "Transaction",
                "Return Items");

            var receiveEmps = GetEmployeesWithPermission(crib,
                merged,
                globalEmployees,
                clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1,
                new SQLFilterBuilder(sqlFilter),
                "Purchasing",
                "Receive Inventory");

            var adjustTransEmps = GetEmployeesWithPermission(crib,
                merged,
                globalEmployees,
                clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1,
                new SQLFilterBuilder(sqlFilter),
                "Transaction",
                "Stock Adjustments");

            var adjustCycleEmps = GetEmployeesWithPermission(crib,
                merged,
                globalEmployees,
                clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1,
                new SQLFilterBuilder(sqlFilter),
                "Cycle Counting",
                "Adjust Bins");

            var countEmps = GetEmployeesWithPermission(crib,
                merged,
                globalEmployees,
                clientSip != null && clientSip.SiteCribAccessOption.GetValueOrDefault(0) == 1,
                new SQLFilterBuilder(sqlFilter),
                "Cycle Counting",
                "Count Bins");

            // List.Remove returns whether the id was found and takes it out, so each flag is a
            // case-sensitive membership test.
            foreach (var item in ret)
            {
                // Every listed employee may issue, since the list filter already requires that.
                item.permissionlist.Issue = true;
                item.permissionlist.ATROptions = atrOptionsEmps.Remove(item.id);
                item.permissionlist.Return = returnEmps.Remove(item.id);
                item.permissionlist.Receive = receiveEmps.Remove(item.id);
                // If the Stock Adjustments list matches, || skips the Adjust Bins list, which then
                // keeps the id; each id is only looked up once, so the flag is unaffected.
                item.permissionlist.AdjustBins = adjustTransEmps.Remove(item.id) || adjustCycleEmps.Remove(item.id);
                item.permissionlist.CycleCount = countEmps.Remove(item.id);
            }

            return Ok(ret);
        }
        /// <summary>
        /// Pairs an employee id with the permission scope read from VEmployeePermissions.
        /// </summary>
        struct SecurityOptions
        {
            public SecurityOptions(string id, int scopeType) : this()
            {
                EmpId = id;
                Scope = (SecurityScope)scopeType;
            }

            public string EmpId { get; private set; }
            public SecurityScope Scope { get; private set; }
        }

        /// <summary>
        /// Returns the ids of employees in the given filter that hold the named function at
        /// clientCrib. It works either in memory or through SQL, depending on crib security and
        /// site crib access.
        /// </summary>
        private static List<string> GetEmployeesWithPermission(int clientCrib,
                                        IEnumerable<EMPLOYEE> list,
                                        IEnumerable<EMPLOYEE> globalEmployees,
                                        bool siteCribAccess,
                                        SQLFilterBuilder filter,
                                        string functionGroup,
                                        string function)
        {
            List<string> employees;

            // The in-memory path runs only when crib security is off and the site uses crib
            // access.
            if (GlobalSettingsCache.CribSecurity == false && siteCribAccess)
            {
                // Holds every employee's scope for this one function.
                var securityOptionsList = FetchEmpSecurityList(functionGroup, function);

                // EmployeeCrib rows with access option 1 for clientCrib only, not its secondary
                // cribs.
                var empCribs = EmployeeCrib.GetReadOnlyList("CRIB = {0} AND CribAccessOption = 1", "", clientCrib);

                // Pairs each employee with its own security entries (ids compared exactly) and
                // keeps Self scope entries whose employee is Admin (a null access level counts as
                // 0) or has a matching crib row (case-insensitive). Distinct removes repeated ids.
                employees = new List<string>(list.SelectMany(emp => securityOptionsList, (emp, sl) => new { sl, emp }).Where(a => string.Equals(a.sl.EmpId, a.emp.Id)).Select(a => new { a, accessOption = (EMPLOYEE.AccessOptions)(a.emp.EmployeeAccessLevel ?? 0) }).Where(g => g.a.sl.Scope == SecurityScope.Self && (g.accessOption == EMPLOYEE.AccessOptions.Admin || empCribs.Any(ec => string.Equals(g.a.sl.EmpId, ec.EmployeeID, StringComparison.InvariantCultureIgnoreCase)))).Select(a => a.a.sl.EmpId).Distinct());
            }
            else
            {
                int functionId = FunctionNames.GetField<int>("FUNCTIONID", new[] { "FUNCTIONGRPNAME", "FUNCTIONNAME" }, new object[] { functionGroup, function });

                SQLFilterBuilder cribCheckFilter = new SQLFilterBuilder();
                cribCheckFilter.Append("exists(");
                // Without crib security, a scope-0 permission row is enough; with it, the row must
                // be scope 1, or scope 0 with SITEACCESSOPTION 1 for this crib.
                if (!GlobalSettingsCache.CribSecurity)
                {
                    cribCheckFilter.AppendFormat(@"select * from VEMPLOYEEPERMISSIONS WHERE EMPLOYEEID=ID AND FUNCTIONID = {0} AND SCOPETYPE = 0)", functionId);
                }
                else
                {
                    cribCheckFilter.AppendFormat(@"select * from VEmployeePermissions v1 inner join VEmployeeSiteCrib v2 on v1.EMPLOYEEID = v2.EMPLOYEEID 
                                        WHERE Crib = {0} AND EMPLOYEE.ID = V1.EMPLOYEEID AND v1.FUNCTIONID = {1}
                                        AND (v1.SCOPETYPE = 1 OR (v1.SCOPETYPE = 0 AND v2.SITEACCESSOPTION = 1)))

                                        ", clientCrib, functionId);
                }

                SQLFilterBuilder subFilter = new SQLFilterBuilder();

                subFilter.Append("(");
                // Each builder's text is copied with its own parameters, giving (permission test)
                // AND (caller's filter) with both parameter sets carried in subFilter.
                subFilter.AppendFormat(cribCheckFilter.GetFilterString(), cribCheckFilter.Parameters);
                subFilter.Append(") AND (");

                string cteriaFilter = filter.GetFilterString();

                subFilter.AppendFormat(cteriaFilter, filter.Parameters);
                subFilter.Append(")");

                // Only ids are kept, in ID order.
                employees = new List<string>(EMPLOYEE.GetList(subFilter.GetFilterString(), "ID", subFilter.Parameters).Select(e => e.Id));

                if (globalEmployees != null)
                {
                    // Level-3 ids are added, and Union drops exact duplicates.
                    employees = new List<string>(employees.Union(globalEmployees.Select(o => o.Id)));
                }
            }
            return employees;
        }

        /// <summary>
        /// Gets the Employees function security list
        /// </summary>
        /// <param name="functionGroup"></param>
        /// <param name="function"></param>
        /// <returns></returns>
        private static List<SecurityOptions> FetchEmpSecurityList(string functionGroup, string function)
        {
            var provider = DatabaseHelper.GetProvider();
            // The provider decides how the scope column's value is read below.
            var isHana = provider.Provider == ValviVik.PrireZa.BOL.Constants.HANA || provider.Provider == ValviVik.PrireZa.BOL.Constants.SAPHANA;

            var sqlStr = @"select employeeid,scopetype from  VEmployeePermissions WHERE functiongrpname = {0} AND functionname = {1}";
            DataTable employeeRecords = null;
            // Returns employee id and scope for every permission row of the named group and
            // function.
            employeeRecords = SQLCommandDataTableParams.Execute(sqlStr, "Base", functionGroup, function);

            List<SecurityOptions> securityOptionsList = null;
            try
            {
                securityOptionsList = new List<SecurityOptions>();
                foreach (DataRow rows in employeeRecords.Rows)
                {
                    string EmpIdPmSecsLocal = rows.ItemArray[0].ToString();
                    // On HANA the value is converted to int; elsewhere it is unboxed as a byte,
                    // which succeeds only if the column arrives as exactly that type.
                    int SecPmScopeLocal = isHana
                        ? Convert.ToInt32(rows.ItemArray[1])
                        : ((byte)rows.ItemArray[1]);

                    securityOptionsList.Add(new SecurityOptions(EmpIdPmSecsLocal, SecPmScopeLocal));
                }
            }
            catch
            {
                // Any failure while reading rows gives null, not a partial list.
                securityOptionsList = null;
            }

            return securityOptionsList;
        }
        /// <summary>
        /// Returns an empty list for a null profile, the profile's own site when it has no group,
        /// and otherwise every site sharing its SITEGROUPID.
        /// </summary>
        private static List<string> SiteGroupSites(SiteProfile sp)
        {
            List<string> sites = new List<string>();
            try
            {
                if (sp != null)
                {
                    if (string.IsNullOrEmpty(sp.SiteGroupID))
                    {
                        sites.Add((sp.SiteID));
                    }
                    else
                    {
                        foreach (var s in SiteProfile.GetList("SITEGROUPID = {0}", "", sp.SiteGroupID))
                        {
                            sites.Add(s.SiteID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sites;
        }

        /// <summary>
        /// Works on a copy, so the caller's builder is left unchanged and can still be extended.
        /// Returns access-level-3 employees matching the builder plus any extra clause, ordered by
        /// ID.
        /// </summary>
        private static IEnumerable<EMPLOYEE> FetchGlobalEmployeesToMerge(SQLFilterBuilder builder, string additionalWhere = null)
        {
            SQLFilterBuilder sqlFilter = new SQLFilterBuilder(builder);
            sqlFilter.Append(" AND EMPLOYEEACCESSLEVEL = 3 ");
            if (!string.IsNullOrEmpty(additionalWhere))
            {
                sqlFilter.Append(additionalWhere);
            }

            return EMPLOYEE.GetReadOnlyList(sqlFilter.GetFilterString(), "ID", sqlFilter.Parameters);
        }

        /// <summary>
        /// Treats two employees as equal when their Ids match ignoring case under the current
        /// culture; used to merge level-3 employees.
        /// </summary>
        private class EmpComparer : IEqualityComparer<EMPLOYEE>
        {

            public bool Equals(EMPLOYEE x, EMPLOYEE y)
            {
                return string.Equals(x.Id, y.Id, StringComparison.CurrentCultureIgnoreCase);
            }

            public int GetHashCode(EMPLOYEE obj)
            {
                return obj.Id.GetHashCode();
            }
        }

        /// <summary>
        /// Get Site Permissions Info:
        /// Mainly it checks specified employee has Active Trans permissions in Touchscreen/mobile database
        /// Get employee's Site Security checkbox selection
        /// Active Cribs that Employee has access to
        /// </summary>
        /// <param name="crib">Crib number</param>
        /// <returns>Login Info</returns>
        [Route("mobile/employees/cribpermissions")]
        [Route("vending/employees/cribpermissions")]
        [HttpGet]
        [SwaggerResponse(200, "Permissions", typeof(PermissionInfo))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        public IHttpActionResult GetCribPermission(int crib)
        {
            // The employee comes from the session stored under CmSession in the request
            // properties, not from any request parameter.
            var session = Request.Properties["CmSession"] as CMApiSession;
            // A crib is given and no site, so the permissions are worked out for that crib.
            PermissionInfo info = LoginInfo.GetPermissionInfo(session.Employee, crib, null);
            return Ok(info);
        }

        /// <summary>
        /// Get Site Permissions Info:
        /// Mainly it checks specified employee has Active Trans permissions in Touchscreen/mobile database
        /// Get employee's Site Security checkbox selection
        /// Active Cribs that Employee has access to
        /// </summary>
        /// <param name="siteId">Site ID. Ex. 200. If omitted then will determine it from selected Crib</param>
        /// <returns>Login Info</returns>
        [Route("mobile/employees/sitepermissions")]
        [Route("vending/employees/sitepermissions")]
        [HttpGet]
        [SwaggerResponse(200, "Login Info", typeof(LoginInfo))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        public IHttpActionResult GetSitePermissions(string siteId)
        {
            var session = Request.Properties["CmSession"] as CMApiSession;
            // Here the site is given and no crib.
            PermissionInfo info = LoginInfo.GetPermissionInfo(session.Employee, null, siteId);
            return Ok(info);
        }

        /// <summary>
        /// Return employee object
        /// </summary>
        /// <param name="id">Employee ID</param>
        /// <returns></returns>
        [Route("mobile/employees/{id}")]
        [Route("vending/employees/{id}")]
        [SwaggerResponse(200, "Return employee object", typeof(Employee))]
        [HttpGet]
        public new IHttpActionResult Get(string id)
        {
            // Declared with new so this class's routes apply; the work is done by the base Get.
            return base.Get(id);
        }

        /// <summary>
        /// Get number of employees based on current selection
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns>number of employees</returns>
        [Route("mobile/employees/count")]
        [Route("vending/employees/count")]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count number based on criteria selection", typeof(int))]
        [HttpGet]
        public new IHttpActionResult GetCount(Criteria criteria = null, string siteid = null)
        {
            // The base call gets the criteria and siteid, with null as its third argument.
            return base.GetCount(criteria, siteid, null);
        }
    }
}
