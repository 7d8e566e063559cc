/*
 * Builds the list of active employees assigned to a set of cribs, optionally limited to the site
 * group of the first crib's site. EmployeeListbyCrib stores its inputs in static fields, loads the
 * employees and the employee-crib rows, and inner-joins them on employee id. When site filtering
 * is on, FetchEmployees builds an IN list through InSiteGroupFilter, SiteGroupSites and
 * GetMySiteId, each reading state cached in static fields. FetchEmpSecurityList runs one of two
 * provider-specific permission queries and maps each row to a SecurityOptions value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using WelsaZa;
using System.Collections;

namespace ValviVik.PrireZa.BOL.ATR
{
    /// <summary>
    /// All members are static, so the cached fields below are shared by every caller of this class
    /// in the process.
    /// </summary>
    public class DownloadManager
    {

        #region fields properities

        /// <summary>
        /// First crib passed to EmployeeListbyCrib; GetMySiteId reads it to find the client's site.
        /// </summary>
        private static string _ClientCrib;
        /// <summary>
        /// Active employees from the last EmployeeListbyCrib call; null if that fetch failed.
        /// </summary>
        private static IEnumerable<EMPLOYEE> _employeeList = null;
        /// <summary>
        /// Employee-crib rows for the requested cribs, used as the right side of the join.
        /// </summary>
        private static IList<EmployeeCrib> _empCribList = null;
        private static List<SecurityOptions> _empIssueList = null;
        /// <summary>
        /// Set on each EmployeeListbyCrib call before FetchEmployees runs, which reads it to choose
        /// the site-filtered query.
        /// </summary>
        private static bool _IsSiteFiltering = false;
        /// <summary>
        /// Cached once it becomes non-empty and then reused, even if a later call passes a
        /// different first crib; stays empty after a failed lookup, so the next call tries again.
        /// </summary>
        private static string _mySiteId = string.Empty;
        /// <summary>
        /// Cached once it becomes non-null; stays null while no site id or no site profile is
        /// found, so later calls try again.
        /// </summary>
        private static List<string> _mySiteGroupSites = null;

        /// <summary>
        /// One row of the permission queries: an employee id with the scope of that grant.
        /// </summary>
        public struct SecurityOptions
        {
            /// <summary>
            /// Chains to the parameterless constructor so every field is assigned before the
            /// property setters run inside the struct.
            /// </summary>
            public SecurityOptions(string id, int scopeType)
                : this()
            {
                EmpId = id;
                // The int is cast to SecurityScope without a range check, so a value that is not a
                // defined member is kept as it stands.
                Scope = (SecurityScope)scopeType;
            }
            public string EmpId { get; private set; }
            public SecurityScope Scope { get; private set; }

        }
        #endregion


        #region public apis


        /// <summary>
        /// Returns the active employees that have an employee-crib row for any of the given cribs,
        /// or null when the employee fetch or the join fails. cribs must hold at least one element:
        /// cribs[0] is read before the try block, so an empty array throws IndexOutOfRangeException
        /// to the caller.
        /// </summary>
        public static System.Collections.IList EmployeeListbyCrib(string[] cribs, bool IsSiteFiltering)
        {
            // Both static fields must be set before FetchEmployees runs, since it reads
            // _IsSiteFiltering and, through GetMySiteId, _ClientCrib.
            _IsSiteFiltering = IsSiteFiltering;
            _ClientCrib = cribs[0];
            _employeeList = FetchEmployees();
            _empCribList = FetchEmployeeCrib(cribs);

            // Starts as an empty list, but is always replaced by the join result or by null below.
            IList empFinalList = new List<EMPLOYEE>();
            try
            {
                // Inner join on EMPLOYEE.Id = EmployeeCrib.EmployeeID, keeping only the employee.
                // An employee with a row in two of the requested cribs appears twice, and one with
                // no crib row is dropped. If FetchEmployees returned null, ToList throws inside
                // the try and the method returns null.
                empFinalList = _employeeList.ToList().Join(_empCribList,
                 e => e.Id,
                 c => c.EmployeeID,
                 (e, c) => e).ToList();
            }
            catch
            {
                empFinalList = null;
            }
            return empFinalList;
        }

        #endregion

        #region data query
        /// <summary>
        /// Oracle reads the precomputed permissions view directly; {0} and {1} are the function
        /// group name and function name parameters.
        /// </summary>
        private const string OracleFilter = @"select employeeid,scopetype from  VEmployeePermissions WHERE functiongrpname = {0} AND functionname = {1}";
        /// <summary>
        /// SQL Server form of the same result. For each of ScopeType 0 and 1, it gathers
        /// employee/function pairs granted through EmployeeSecurity and SecurityGrpAccess, where a
        /// FunctionNames row with a null FunctionName expands to every named function in its group.
        /// It adds EmployeeSecurityExt rows with SecurityType 2, removes pairs matched by an
        /// EmployeeSecurityExt row with SecurityType 1 for the same employee and scope, unions both
        /// scopes, and filters by group name {0} and function name {1}.
        /// </summary>
        private const string SQLFilter = @"
                            SELECT DISTINCT [t50].[EmployeeId], [t50].[ScopeType]
                    FROM (
                        SELECT [t49].[EmployeeId], [t49].[FunctionGrpName], [t49].[FunctionName], [t49].[ScopeType]
                        FROM (
                            SELECT [t24].[EmployeeId], [t24].[FunctionId], [t24].[FunctionGrpName], [t24].[FunctionName], [t24].[ScopeType]
                            FROM (
                                SELECT DISTINCT [t16].[EmployeeId], [t16].[FunctionId], [t16].[FunctionGrpName], [t16].[FunctionName], [t16].[ScopeType]
                                FROM (
                                    SELECT [t15].[EmployeeId], [t15].[FunctionId], [t15].[FunctionGrpName], [t15].[FunctionName], [t15].[ScopeType]
                                    FROM (
                                        SELECT [t0].[EmployeeId], [t7].[FunctionId], [t7].[FunctionGrpName], [t7].[FunctionName], [t0].[ScopeType]
                                        FROM [EmployeeSecurity] AS [t0]
                                        CROSS JOIN (
                                            SELECT [t6].[SecurityGrpId], [t6].[FunctionId], [t6].[FunctionGrpName], [t6].[FunctionName]
                                            FROM (
                                                SELECT [t2].[SecurityGrpId], [t1].[FunctionId], [t1].[FunctionGrpName], [t1].[FunctionName]
                                                FROM [FunctionNames] AS [t1], [SecurityGrpAccess] AS [t2]
                                                WHERE ([t2].[FunctionId] = [t1].[FunctionId]) AND ([t1].[FunctionName] IS NOT NULL)
                                                UNION
                                                SELECT [t4].[SecurityGrpId], [t5].[FunctionId], [t5].[FunctionGrpName], [t5].[FunctionName]
                                                FROM [FunctionNames] AS [t3], [SecurityGrpAccess] AS [t4], [FunctionNames] AS [t5]
                                                WHERE ([t4].[FunctionId] = [t3].[FunctionId]) AND ([t3].[FunctionName] IS NULL) AND ([t3].[FunctionGrpName] = [t5].[FunctionGrpName]) AND ([t5].[FunctionName] IS NOT NULL)
                                                ) AS [t6]
                                            ) AS [t7]
                                        WHERE ([t0].[SecurityGrpId] = [t7].[SecurityGrpId]) AND ([t0].[ScopeType] = 0)
                                        UNION
                                        SELECT [t8].[EmployeeId], [t14].[FunctionId], [t14].[FunctionGrpName], [t14].[FunctionName], [t8].[ScopeType]
                                        FROM [EmployeeSecurityExt] AS [t8]
                                        CROSS JOIN (
                                            SELECT [t13].[FunctionId], [t13].[FunctionName], [t13].[FunctionGrpName], [t13].[FunctionId2]
                                            FROM (
                                                SELECT [t10].[FunctionId], [t10].[FunctionName], [t10].[FunctionGrpName], [t9].[FunctionId] AS [FunctionId2]
                                                FROM [FunctionNames] AS [t9], [FunctionNames] AS [t10]
                                                WHERE ([t9].[FunctionGrpName] = [t10].[FunctionGrpName]) AND ([t9].[FunctionName] IS NULL)
                                                UNION
                                                SELECT [t11].[FunctionId], [t11].[FunctionName], [t11].[FunctionGrpName], [t12].[FunctionId] AS [FunctionId2]
                                                FROM [FunctionNames] AS [t11], [FunctionNames] AS [t12]
                                                WHERE ([t11].[FunctionName] IS NOT NULL) AND ([t11].[FunctionId] = [t12].[FunctionId])
                                                ) AS [t13]
                                            ) AS [t14]
                                        WHERE ([t8].[FunctionId] = [t14].[FunctionId2]) AND ([t8].[ScopeType] = 0) AND ([t8].[SecurityType] = 2)
                                        ) AS [t15]
                                    ) AS [t16]
                                WHERE NOT (EXISTS(
                                    SELECT NULL AS [EMPTY]
                                    FROM [EmployeeSecurityExt] AS [t17]
                                    CROSS JOIN (
                                        SELECT [t22].[FunctionId], [t22].[FunctionName], [t22].[FunctionGrpName], [t22].[FunctionId2]
                                        FROM (
                                            SELECT [t19].[FunctionId], [t19].[FunctionName], [t19].[FunctionGrpName], [t18].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t18], [FunctionNames] AS [t19]
                                            WHERE ([t18].[FunctionGrpName] = [t19].[FunctionGrpName]) AND ([t18].[FunctionName] IS NULL) AND ([t19].[FunctionName] IS NOT NULL)
                                            UNION
                                            SELECT [t20].[FunctionId], [t20].[FunctionName], [t20].[FunctionGrpName], [t21].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t20], [FunctionNames] AS [t21]
                                            WHERE ([t20].[FunctionName] IS NOT NULL) AND ([t20].[FunctionId] = [t21].[FunctionId])
                                            ) AS [t22]
                                        ) AS [t23]
                                    WHERE ([t16].[EmployeeId] = [t17].[EmployeeId]) AND ([t16].[FunctionId] = [t23].[FunctionId]) AND ([t16].[FunctionGrpName] = [t23].[FunctionGrpName]) AND ((([t16].[FunctionName] IS NULL) AND ([t23].[FunctionName] IS NULL)) OR (([t16].[FunctionName] IS NOT NULL) AND ([t23].[FunctionName] IS NOT NULL) AND ((([t16].[FunctionName] IS NULL) AND ([t23].[FunctionName] IS NULL)) OR (([t16].[FunctionName] IS NOT NULL) AND ([t23].[FunctionName] IS NOT NULL) AND ([t16].[FunctionName] = [t23].[FunctionName]))))) AND ([t16].[ScopeType] = [t17].[ScopeType]) AND ([t17].[FunctionId] = [t23].[FunctionId2]) AND ([t17].[ScopeType] = 0) AND ([t17].[SecurityType] = 1)
                                    ))
                                ) AS [t24]
                            UNION
                            SELECT DISTINCT [t41].[EmployeeId], [t41].[FunctionId], [t41].[FunctionGrpName], [t41].[FunctionName], [t41].[ScopeType]
                            FROM (
                                SELECT [t40].[EmployeeId], [t40].[FunctionId], [t40].[FunctionGrpName], [t40].[FunctionName], [t40].[ScopeType]
                                FROM (
                                    SELECT [t25].[EmployeeId], [t32].[FunctionId], [t32].[FunctionGrpName], [t32].[FunctionName], [t25].[ScopeType]
                                    FROM [EmployeeSecurity] AS [t25]
                                    CROSS JOIN (
                                        SELECT [t31].[SecurityGrpId], [t31].[FunctionId], [t31].[FunctionGrpName], [t31].[FunctionName]
                                        FROM (
                                            SELECT [t27].[SecurityGrpId], [t26].[FunctionId], [t26].[FunctionGrpName], [t26].[FunctionName]
                                            FROM [FunctionNames] AS [t26], [SecurityGrpAccess] AS [t27]
                                            WHERE ([t27].[FunctionId] = [t26].[FunctionId]) AND ([t26].[FunctionName] IS NOT NULL)
                                            UNION
                                            SELECT [t29].[SecurityGrpId], [t30].[FunctionId], [t30].[FunctionGrpName], [t30].[FunctionName]
                                            FROM [FunctionNames] AS [t28], [SecurityGrpAccess] AS [t29], [FunctionNames] AS [t30]
                                            WHERE ([t29].[FunctionId] = [t28].[FunctionId]) AND ([t28].[FunctionName] IS NULL) AND ([t28].[FunctionGrpName] = [t30].[FunctionGrpName]) AND ([t30].[FunctionName] IS NOT NULL)
                                            ) AS [t31]
                                        ) AS [t32]
                                    WHERE ([t25].[SecurityGrpId] = [t32].[SecurityGrpId]) AND ([t25].[ScopeType] = 1)
                                    UNION
                                    SELECT [t33].[EmployeeId], [t39].[FunctionId], [t39].[FunctionGrpName], [t39].[FunctionName], [t33].[ScopeType]
                                    FROM [EmployeeSecurityExt] AS [t33]
                                    CROSS JOIN (
                                        SELECT [t38].[FunctionId], [t38].[FunctionName], [t38].[FunctionGrpName], [t38].[FunctionId2]
                                        FROM (
                                            SELECT [t35].[FunctionId], [t35].[FunctionName], [t35].[FunctionGrpName], [t34].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t34], [FunctionNames] AS [t35]
                                            WHERE ([t34].[FunctionGrpName] = [t35].[FunctionGrpName]) AND ([t34].[FunctionName] IS NULL) AND ([t35].[FunctionName] IS NOT NULL)
                                            UNION
                                            SELECT [t36].[FunctionId], [t36].[FunctionName], [t36].[FunctionGrpName], [t37].[FunctionId] AS [FunctionId2]
                                            FROM [FunctionNames] AS [t36], [FunctionNames] AS [t37]
                                            WHERE ([t36].[FunctionName] IS NOT NULL) AND ([t36].[FunctionId] = [t37].[FunctionId])
                                            ) AS [t38]
                                        ) AS [t39]
                                    WHERE ([t33].[FunctionId] = [t39].[FunctionId2]) AND ([t33].[ScopeType] = 1) AND ([t33].[SecurityType] = 2)
                                    ) AS [t40]
                                ) AS [t41]
                            WHERE NOT (EXISTS(
                                SELECT NULL AS [EMPTY]
                                FROM [EmployeeSecurityExt] AS [t42]
                                CROSS JOIN (
                                    SELECT [t47].[FunctionId], [t47].[FunctionName], [t47].[FunctionGrpName], [t47].[FunctionId2]
                                    FROM (
                                        SELECT [t44].[FunctionId], [t44].[FunctionName], [t44].[FunctionGrpName], [t43].[FunctionId] AS [FunctionId2]
                                        FROM [FunctionNames] AS [t43], [FunctionNames] AS [t44]
                                        WHERE ([t43].[FunctionGrpName] = [t44].[FunctionGrpName]) AND ([t43].[FunctionName] IS NULL) AND ([t44].[FunctionName] IS NOT NULL)
                                        UNION
                                        SELECT [t45].[FunctionId], [t45].[FunctionName], [t45].[FunctionGrpName], [t46].[FunctionId] AS [FunctionId2]
                                        FROM [FunctionNames] AS [t45], [FunctionNames] AS [t46]
                                        WHERE ([t45].[FunctionName] IS NOT NULL) AND ([t45].[FunctionId] = [t46].[FunctionId])
                                        ) AS [t47]
                                    ) AS [t48]
                                WHERE ([t41].[EmployeeId] = [t42].[EmployeeId]) AND ([t41].[FunctionId] = [t48].[FunctionId]) AND ([t41].[FunctionGrpName] = [t48].[FunctionGrpName]) AND ((([t41].[FunctionName] IS NULL) AND ([t48].[FunctionName] IS NULL)) OR (([t41].[FunctionName] IS NOT NULL) AND ([t48].[FunctionName] IS NOT NULL) AND ((([t41].[FunctionName] IS NULL) AND ([t48].[FunctionName] IS NULL)) OR (([t41].[FunctionName] IS NOT NULL) AND ([t48].[FunctionName] IS NOT NULL) AND ([t41].[FunctionName] = [t48].[FunctionName]))))) AND ([t41].[ScopeType] = [t42].[ScopeType]) AND ([t42].[FunctionId] = [t48].[FunctionId2]) AND ([t42].[ScopeType] = 1) AND ([t42].[SecurityType] = 1)
                                ))
                            ) AS [t49]
                        ) AS [t50]
                            WHERE ([t50].[FunctionGrpName] = {0}) AND ([t50].[FunctionName] = {1})
        ";
        #endregion


        #region private methods
        //Get EmployeeCrib
        private static IList<EmployeeCrib> FetchEmployeeCrib(string[] cribs)
        {
            // Builds one numbered placeholder per crib. For three cribs the loop gives
            // "{0},{1},{2},", and the Remove drops the trailing comma.
            StringBuilder insql = new StringBuilder();
            for (int i = 0; i < cribs.Length; i++)
            {
                insql.Append("{" + i + "}"); insql.Append(",");
            }
            // Not reached with an empty array, because EmployeeListbyCrib reads cribs[0] first.
            // With zero appends, Remove(-1, 1) would throw.
            insql.Remove(insql.Length - 1, 1);

            // The outer Format puts the placeholder list inside IN (...), giving
            // "EMPLOYEECRIB.CRIB IN ({0},{1},{2})". Its braces are not parsed again, because they
            // arrive as a format argument. The cribs array is passed alongside, so placeholder i
            // lines up with cribs[i].
            return WORMapperBusinessBase<EmployeeCrib>.GetReadOnlyList(string.Format("EMPLOYEECRIB.CRIB IN ({0})", insql), "EMPLOYEEID,CRIB", cribs);
        }
        /// <summary>
        /// Loads employees whose EMPLOYEEINACTIVE is 0 or null, optionally limited to the client's
        /// site group, and returns null on any exception.
        /// </summary>
        private static IList<EMPLOYEE> FetchEmployees()
        {
            IList<ValviVik.PrireZa.Data.EMPLOYEE> list = null;
            StringBuilder sb = new StringBuilder(string.Empty);
            try
            {
                // With sites A and B, the where clause becomes "(EmployeeSiteId IN ('A','B') OR
                // EmployeeSiteId={0}) AND (EMPLOYEEINACTIVE=0 OR EMPLOYEEINACTIVE IS NULL)". The
                // doubled braces survive Format as a literal {0}, which is bound to "DEFAULT".
                if (_IsSiteFiltering)
                {
                    sb.Append(string.Format("(EmployeeSiteId {0} OR EmployeeSiteId={{0}}) AND ", InSiteGroupFilter()));
                    // InSiteGroupFilter throws when no sites are found; the catch below turns that
                    // into a null list, and EmployeeListbyCrib then returns null.
                    list = ValviVik.PrireZa.Data.EMPLOYEE.GetReadOnlyList(sb.ToString() + "(EMPLOYEEINACTIVE=0 OR EMPLOYEEINACTIVE IS NULL)", "ID", "DEFAULT");
                }
                else
                    list = ValviVik.PrireZa.Data.EMPLOYEE.GetReadOnlyList(sb.ToString() + "(EMPLOYEEINACTIVE=0 OR EMPLOYEEINACTIVE IS NULL)", "ID");
            }
            catch (Exception)
            {
                list = null;
            }
            return list;
        }
        /// <summary>
        /// Looks up the SiteId field of the Crib keyed by _ClientCrib. Exceptions are swallowed,
        /// leaving the value empty so the next call retries.
        /// </summary>
        private static string GetMySiteId()
        {
            if (string.IsNullOrEmpty(_mySiteId))
            {
                string crib = _ClientCrib;
                try
                {
                    _mySiteId = Csla.WORMapper.WORMapperBusinessBase<Crib>.GetField<string>("SiteId", crib);
                }
                catch (Exception)
                {

                }
            }
            return _mySiteId;
        }
        /// <summary>
        /// Returns the site ids to filter on. When the client's site has no site group, that is
        /// just its own id; otherwise it is every site whose SITEGROUPID matches. Returns null when
        /// no site id or site profile is found or the lookup throws before the list is created.
        /// </summary>
        private static List<string> SiteGroupSites()
        {
            if (_mySiteGroupSites == null)
            {
                string siteId = GetMySiteId();
                if (!string.IsNullOrEmpty(siteId))
                {
                    // get sitegroupid based off of siteid of the client
                    try
                    {
                        ValviVik.PrireZa.Data.SiteProfile mySite = ValviVik.PrireZa.Data.SiteProfile.Get(siteId);
                        if (mySite != null)
                        {
                            _mySiteGroupSites = new List<string>();
                            if (string.IsNullOrEmpty(mySite.SiteGroupID))
                            {
                                _mySiteGroupSites.Add(mySite.SiteID);
                            }
                            else
                            {
                                foreach (var s in ValviVik.PrireZa.Data.SiteProfile.GetList("SITEGROUPID = {0}", "", mySite.SiteGroupID))
                                {
                                    _mySiteGroupSites.Add(s.SiteID);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return _mySiteGroupSites;
        }
        /// <summary>
        /// Turns the site list into an SQL IN clause. Sites A and O'B become "IN ('A','O''B')":
        /// each single quote is doubled, and the trailing comma is removed before the closing
        /// parenthesis.
        /// </summary>
        private static string InSiteGroupFilter()
        {
            List<string> sitegrp = SiteGroupSites();
            // if zero sites in crib, then throw error
            if (sitegrp == null || sitegrp.Count == 0)
                throw new Exception("No Sites Specified");

            StringBuilder ins = new StringBuilder("IN (");
            foreach (string s in sitegrp)
            {
                ins.AppendFormat("'{0}',", s == null ? s : s.Replace("'", "''"));
            }
            ins.Remove(ins.Length - 1, 1);
            ins.Append(")");
            return ins.ToString();
        }

        /// <summary>
        /// Returns the employee/scope pairs that hold a given function in a given function group,
        /// using the query that matches the configured provider. The list is null if row mapping
        /// fails, while exceptions from executing the query reach the caller.
        /// </summary>
        private static List<SecurityOptions> FetchEmpSecurityList(string functionGroup, string function)
        {
            Provider myProvider = Csla.WORMapper.DatabaseHelper.GetProvider().Provider;
            // OdbcOracle counts as Oracle too, because it needs the same query text and the same
            // scope column type.
            bool isOracle = myProvider == Provider.Oracle || myProvider == Provider.OdbcOracle;

            var issueentries = Csla.WORMapper.SQLCommandDataTableParams.Execute(isOracle ? OracleFilter : SQLFilter, "Base", functionGroup, function);
            List<SecurityOptions> issueEmployeeList = null;
            try
            {
                issueEmployeeList = new List<SecurityOptions>();
                foreach (System.Data.DataRow r in issueentries.Rows)
                {
                    string id = r.ItemArray[0].ToString();
                    // Unboxing requires the exact boxed type. Oracle returns the numeric scope as
                    // decimal and SQL Server returns it as byte, so a scope of 1 arrives as 1m or
                    // (byte)1. Any other type throws InvalidCastException, which the catch turns
                    // into a null result.
                    int scope = isOracle ? (int)(decimal)r.ItemArray[1] : (byte)r.ItemArray[1];
                    issueEmployeeList.Add(new SecurityOptions(id, scope));
                }
            }
            catch
            {
                issueEmployeeList = null;
            }
            return issueEmployeeList;
        }


        #endregion
    }
}
